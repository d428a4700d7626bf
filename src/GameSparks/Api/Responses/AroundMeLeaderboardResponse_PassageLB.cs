/*
 * Wraps an AroundMeLeaderboardResponse so its entry lists can be read as PassageLB entries. Each
 * of the three properties reads one object list from the response, under "data", "first" or
 * "last". It builds a GSEnumerable that turns each element into a _LeaderboardEntry_PassageLB
 * through the lambda, and every property access creates a fresh enumerable.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses
{
	public class AroundMeLeaderboardResponse_PassageLB : AroundMeLeaderboardResponse
	{
		public AroundMeLeaderboardResponse_PassageLB(GSData data) : base(data){}
		
		public GSEnumerable<_LeaderboardEntry_PassageLB> Data_PassageLB{
			get { return new GSEnumerable<_LeaderboardEntry_PassageLB>(response.GetObjectList("data"), (data) => {return new _LeaderboardEntry_PassageLB(data);}); }
		}
		
		public GSEnumerable<_LeaderboardEntry_PassageLB> First_PassageLB{
			get { return new GSEnumerable<_LeaderboardEntry_PassageLB>(response.GetObjectList("first"), (data) => {return new _LeaderboardEntry_PassageLB(data);}); }
		}
		
		public GSEnumerable<_LeaderboardEntry_PassageLB> Last_PassageLB{
			get { return new GSEnumerable<_LeaderboardEntry_PassageLB>(response.GetObjectList("last"), (data) => {return new _LeaderboardEntry_PassageLB(data);}); }
		}
	}
}
