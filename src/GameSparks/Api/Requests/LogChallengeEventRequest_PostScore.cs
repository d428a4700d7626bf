/*
 * Builds a LogChallengeEventRequest with the event key fixed to PostScore. Chainable setters add
 * the challenge instance id, a passage string and a numeric score, and the reply is wrapped as a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_PostScore : GSTypedRequest<LogChallengeEventRequest_PostScore, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_PostScore() : 
			base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "PostScore");
		}

		public LogChallengeEventRequest_PostScore SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_PostScore Set_passage( string value )
		{
			request.AddString("passage", value);
			return this;
		}
			
		public LogChallengeEventRequest_PostScore Set_score( long value )
		{
			// The score goes out as a number from a long while passage goes as a string, the same
			// types the PassageLB entries expose when read back as score and passage.
			request.AddNumber("score", value);
			return this;
		}
	}
}
