// Stand-in for the Lobi SDK (Kayac.Lobi.SDK), a sign-in and ranking service. It keeps the signed-up player and
// the scores sent in memory, and answers as the service does: by SendMessage to the named GameObject, with JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreAPIBridge
	{
		/// <summary>
		/// Makes a new player with a fresh uid and no scores, signs in, and answers with the uid.
		/// </summary>
		public static void SignupWithBaseName (string gameObjectName, string callbackMethodName, string baseName)
		{
			LobiCoreBridge.uid = Guid.NewGuid ().ToString ("N");
			LobiRankingAPIBridge.scores.Clear ();
			Answer (gameObjectName, callbackMethodName, "{\"status_code\":\"0\",\"result\":{\"uid\":\"" + LobiCoreBridge.uid + "\"}}");
		}

		internal static void Answer (string gameObjectName, string callbackMethodName, string json)
		{
			GameObject.Find (gameObjectName).SendMessage (callbackMethodName, json);
		}
	}

	public static class LobiCoreBridge
	{
		internal static string uid;

		public static bool IsSignedIn ()
		{
			return uid != null;
		}
	}

	public static class LobiRankingAPIBridge
	{
		public enum RankingRange { Today, Week, All }

		public enum RankingCursorOrigin { Top, Self }

		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();

		public static void SendRanking (string gameObjectName, string callbackMethodName, string rankingId, long score)
		{
			scores[rankingId] = score;
			LobiCoreAPIBridge.Answer (gameObjectName, callbackMethodName, "{\"status_code\":\"0\",\"result\":{}}");
		}

		/// <summary>
		/// Answers the signed-in player's own entry; a non-zero status when nobody is signed in.
		/// </summary>
		public static void GetRanking (string gameObjectName, string callbackMethodName, string rankingId,
		                               RankingRange range, RankingCursorOrigin origin, int cursor, int limit)
		{
			string json = "{\"status_code\":\"1\"}";
			if (LobiCoreBridge.IsSignedIn ()) {
				long score;
				scores.TryGetValue (rankingId, out score);
				json = "{\"status_code\":\"0\",\"result\":{\"self_order\":{\"uid\":\"" + LobiCoreBridge.uid + "\",\"score\":" + score + "}}}";
			}
			LobiCoreAPIBridge.Answer (gameObjectName, callbackMethodName, json);
		}
	}

	public static class LobiRankingBridge
	{
		public static void PresentRanking ()
		{
			Console.WriteLine ("lobi: ranking" + string.Concat (LobiRankingAPIBridge.scores.Select (s => " " + s.Key + "=" + s.Value)));
		}
	}
}
