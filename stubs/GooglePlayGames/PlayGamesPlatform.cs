// Stand-in for the games-services sign-in plug-in (GooglePlayGames): no account and no network; activating it
// makes it the active social platform and says so.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Active { get; private set; }

		public static PlayGamesPlatform Activate()
		{
			Active = new PlayGamesPlatform();
			Console.WriteLine("[games services] activated");
			return Active;
		}
	}
}
