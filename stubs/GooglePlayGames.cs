// Stand-in for the Google Play Games plugin, written for this project from the calls in src/:
// the platform is never signed in and signing out does nothing.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Instance { get { return instance; } }
		public bool IsAuthenticated() { return false; }
		public void SignOut() { }
	}
}
