/*
 * Builds a LogChallengeEventRequest with the event key fixed to GetSchool. Callers chain
 * SetChallengeInstanceId and Set_uid, and each adds one string field to the inherited request
 * object. The reply comes back as a plain LogChallengeEventResponse, cast through as GSData.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetSchool : GSTypedRequest<LogChallengeEventRequest_GetSchool, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetSchool() : 
			base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetSchool");
		}

		public LogChallengeEventRequest_GetSchool SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_GetSchool Set_uid( string value )
		{
			request.AddString("uid", value);
			return this;
		}
	}
}
