// Stand-in for the GameSparks SDK's request and response base types: only the members the game's
// scripts call. Not the SDK; Send hands the request to the in-process GameServer.
using System;
using System.Text.Json;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public abstract class GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse
	{
		protected GSRequestData request = new GSRequestData();

		protected GSTypedRequest(string requestType) { request.AddString("requestType", requestType); }

		protected abstract GSTypedResponse BuildResponse(GSObject response);

		/// <summary>Calls back with the server's answer, typed by BuildResponse.</summary>
		public void Send(Action<TResponse> callback)
		{
			// The callback runs before Send returns, on the caller's thread, with an answer
			// computed in process. The GameSparks SDK sends the request over the network and calls
			// back later, so here the code after Send already sees the callback's effects.
			callback((TResponse)BuildResponse(new GSObject(GameServer.Handle(request))));
		}
	}

	public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
	{
		public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response) { return new AuthenticationResponse(response); }

		public DeviceAuthenticationRequest SetDisplayName(string displayName)
		{
			request.AddString("displayName", displayName);
			return this;
		}
	}

	public class ChangeUserDetailsRequest : GSTypedRequest<ChangeUserDetailsRequest, GSTypedResponse>
	{
		public ChangeUserDetailsRequest() : base("ChangeUserDetailsRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response) { return new GSTypedResponse(response); }

		public ChangeUserDetailsRequest SetDisplayName(string displayName)
		{
			request.AddString("displayName", displayName);
			return this;
		}
	}
}

namespace GameSparks.Api.Responses
{
	public class GSTypedResponse
	{
		protected GSData response;

		public GSTypedResponse(GSData data) { response = data; }

		public bool HasErrors { get { return response.BaseData.ContainsKey("error"); } }

		public string JSONString { get { return JsonSerializer.Serialize(response.BaseData); } }

		public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
	}

	public class AuthenticationResponse : GSTypedResponse
	{
		public AuthenticationResponse(GSData data) : base(data) { }

		public bool? NewPlayer { get { return response.BaseData.TryGetValue("newPlayer", out object v) ? (bool?)v : null; } }

		public string DisplayName { get { return response.GetString("displayName"); } }
	}

	public class LogEventResponse : GSTypedResponse
	{
		public LogEventResponse(GSData data) : base(data) { }
	}

	public class LogChallengeEventResponse : GSTypedResponse
	{
		public LogChallengeEventResponse(GSData data) : base(data) { }
	}

	public class LeaderboardDataResponse : GSTypedResponse
	{
		public LeaderboardDataResponse(GSData data) : base(data) { }

		public class _LeaderboardData
		{
			protected GSData response;

			public _LeaderboardData(GSData data) { response = data; }
		}
	}

	public class AroundMeLeaderboardResponse : GSTypedResponse
	{
		public AroundMeLeaderboardResponse(GSData data) : base(data) { }
	}
}
