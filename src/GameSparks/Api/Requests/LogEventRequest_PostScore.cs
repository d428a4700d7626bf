/*
 * Builds a LogEventRequest with the event key fixed to PostScore, taking a passage string and a
 * numeric score through chainable setters. It has no challenge instance id, and the reply is
 * wrapped as a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_PostScore : GSTypedRequest<LogEventRequest_PostScore, LogEventResponse>
	{
		public LogEventRequest_PostScore() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "PostScore");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_PostScore Set_passage( string value )
		{
			request.AddString("passage", value);
			return this;
		}
			
		public LogEventRequest_PostScore Set_score( long value )
		{
			request.AddNumber("score", value);
			return this;
		}
	}
}
