/*
 * Builds an AroundMeLeaderboardRequest that always targets the PassageLB leaderboard. The
 * constructor passes the request type to the base class and stores the short code. Each setter
 * writes one named field into the inherited request object and returns this same instance, so
 * calls chain. BuildResponse wraps the reply in AroundMeLeaderboardResponse_PassageLB, so its
 * entries expose the PassageLB score and passage fields.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class AroundMeLeaderboardRequest_PassageLB : GSTypedRequest<AroundMeLeaderboardRequest_PassageLB, AroundMeLeaderboardResponse_PassageLB>
	{
		public AroundMeLeaderboardRequest_PassageLB() : 
			base("AroundMeLeaderboardRequest")
		{
            // The short code is fixed here and no setter changes it, so every instance of this
            // class asks for PassageLB.
            request.AddString("leaderboardShortCode", "PassageLB");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new AroundMeLeaderboardResponse_PassageLB(response);
		}

		public AroundMeLeaderboardRequest_PassageLB SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
		
		public AroundMeLeaderboardRequest_PassageLB SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
		
		public AroundMeLeaderboardRequest_PassageLB SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
		
		public AroundMeLeaderboardRequest_PassageLB SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
		
		public AroundMeLeaderboardRequest_PassageLB SetSocial( bool social )
		{
			request.AddBoolean("social", social);
			return this;
		}
		
		public AroundMeLeaderboardRequest_PassageLB SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
		
		public AroundMeLeaderboardRequest_PassageLB SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
	}
}
