/*
 * Builds a LogEventRequest with the event key fixed to GetSchool and a uid string added by
 * Set_uid. It has no challenge instance id, and its reply is a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetSchool : GSTypedRequest<LogEventRequest_GetSchool, LogEventResponse>
	{
		public LogEventRequest_GetSchool() : 
			base("LogEventRequest")
		{
			request.AddString("eventKey", "GetSchool");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_GetSchool Set_uid( string value )
		{
			request.AddString("uid", value);
			return this;
		}
	}
}
