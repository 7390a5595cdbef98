// Stand-in for the PlayFab sign-in and player-data service, a server that cannot be reached here:
// it signs in any custom ID and keeps, in memory, the player data it is sent.
using System;
using System.Collections.Generic;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		/// <summary>The custom ID signed in, null before the first sign-in.</summary>
		public static string signedIn;
		public static readonly Dictionary<string, string> userData = new Dictionary<string, string> ();

		public static void LoginWithCustomID (string customId, Action<string> onSuccess)
		{
			signedIn = customId;
			onSuccess (customId);
		}

		public static void UpdateUserData (Dictionary<string, string> data)
		{
			foreach (KeyValuePair<string, string> pair in data)
				userData [pair.Key] = pair.Value;
		}
	}
}
