/*
 * Callbacks an ad wrapper raises over an ad's life: loaded, failed with a message, opened,
 * closing, closed, app left, and a reward amount.
 */
namespace AppodealAds.Unity.Common
{
	interface IAdListener
	{
		void FireRewardUser (int amount);

		void FireAdLoaded ();

		void FireAdFailedToLoad (string message);

		void FireAdOpened ();

		void FireAdClosing ();

		void FireAdClosed ();

		void FireAdLeftApplication ();
	}
}
