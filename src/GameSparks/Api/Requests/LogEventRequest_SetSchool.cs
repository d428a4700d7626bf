/*
 * Builds a LogEventRequest with the event key fixed to SetSchool, taking a schoolName string
 * through Set_schoolName. It has no challenge instance id, and its reply is a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_SetSchool : GSTypedRequest<LogEventRequest_SetSchool, LogEventResponse>
	{
		public LogEventRequest_SetSchool() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "SetSchool");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_SetSchool Set_schoolName( string value )
		{
			request.AddString("schoolName", value);
			return this;
		}
	}
}
