/*
 * Builds a LogEventRequest with the event key fixed to GetLeaderboard, carrying the passage and
 * entryCount attributes through chainable setters. Unlike the LogChallengeEventRequest variant, it
 * has no challenge instance id, and its reply is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetLeaderboard : GSTypedRequest<LogEventRequest_GetLeaderboard, LogEventResponse>
	{
		public LogEventRequest_GetLeaderboard() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "GetLeaderboard");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_GetLeaderboard Set_passage( string value )
		{
			request.AddString("passage", value);
			return this;
		}
			
		public LogEventRequest_GetLeaderboard Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}
	}
}
