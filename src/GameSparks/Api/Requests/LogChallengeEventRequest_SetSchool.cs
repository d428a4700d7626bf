/*
 * Builds a LogChallengeEventRequest with the event key fixed to SetSchool. Callers chain
 * SetChallengeInstanceId and Set_schoolName, each adding one string field, and the reply is
 * wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_SetSchool : GSTypedRequest<LogChallengeEventRequest_SetSchool, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SetSchool() : 
			base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SetSchool");
		}

		public LogChallengeEventRequest_SetSchool SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_SetSchool Set_schoolName( string value )
		{
			request.AddString("schoolName", value);
			return this;
		}
	}
}
