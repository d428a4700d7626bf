/*
 * Builds a LeaderboardDataRequest pinned to the PassageLB leaderboard, in the same shape as the
 * around-me request. The constructor sets the request type and the short code, and chainable
 * setters each add one field to the inherited request object. Unlike the around-me request, it
 * also takes an offset and a challenge instance id.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LeaderboardDataRequest_PassageLB : GSTypedRequest<LeaderboardDataRequest_PassageLB, LeaderboardDataResponse_PassageLB>
	{
		public LeaderboardDataRequest_PassageLB() : 
				base("LeaderboardDataRequest")
		{
            // Stored at construction, so the short code is in place before any setter runs and
            // this class offers no way to replace it.
            request.AddString("leaderboardShortCode", "PassageLB");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Returning the PassageLB subclass lets callers read Data_PassageLB, First_PassageLB
			// and Last_PassageLB instead of only the base entry type.
			return new LeaderboardDataResponse_PassageLB(response);
		}

		public LeaderboardDataRequest_PassageLB SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetOffset( long offset )
		{
			request.AddNumber("offset", offset);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetSocial( bool social )
		{
			request.AddBoolean("social", social);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
		
		public LeaderboardDataRequest_PassageLB SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
	}
}
