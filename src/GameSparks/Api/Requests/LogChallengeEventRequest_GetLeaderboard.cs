/*
 * Builds a LogChallengeEventRequest whose event key is fixed to GetLeaderboard. Chainable setters
 * add the challenge instance id and the passage and entryCount attributes. BuildResponse wraps the
 * reply in the plain LogChallengeEventResponse, with no PassageLB-specific fields.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetLeaderboard : GSTypedRequest<LogChallengeEventRequest_GetLeaderboard, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetLeaderboard() : 
			base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetLeaderboard");
		}

		public LogChallengeEventRequest_GetLeaderboard SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The as cast yields null when the reply object is not a GSData, and that null is
			// handed to the response constructor.
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_GetLeaderboard Set_passage( string value )
		{
			request.AddString("passage", value);
			return this;
		}
			
		public LogChallengeEventRequest_GetLeaderboard Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}
	}
}
