// Stands in for MonoGame's Android-only members: AndroidGameActivity and Game.Activity.
using Android.App;

namespace Microsoft.Xna.Framework
{
	/// <summary>The activity made last is the game's activity (Game.Activity).</summary>
	public class AndroidGameActivity : Activity
	{
		public AndroidGameActivity()
		{
			AndroidGameExtensions.activity = this;
		}
	}

	public static class AndroidGameExtensions
	{
		internal static AndroidGameActivity activity;

		extension(Game)
		{
			public static AndroidGameActivity Activity
			{
				get { return activity; }
			}
		}
	}
}
