/*
 * Declares the PassageLB entry type and the leaderboard-data response that yields it.
 * _LeaderboardEntry_PassageLB extends the base leaderboard entry with score and passage, each read
 * from the entry's data on every access. LeaderboardDataResponse_PassageLB exposes the "data",
 * "first" and "last" lists as enumerables of that entry type, built the same way as in the
 * around-me response.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses
{
	public class _LeaderboardEntry_PassageLB : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_PassageLB(GSData data) : base(data){}
		/// <summary>
		/// Declared as long?, so callers must allow for a null score.
		/// </summary>
		public long? score{
			get{return response.GetNumber("score");}
		}
		public string passage{
			get{return response.GetString("passage");}
		}
	}

	public class LeaderboardDataResponse_PassageLB : LeaderboardDataResponse
	{
		public LeaderboardDataResponse_PassageLB(GSData data) : base(data){}
		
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
