// Stand-in for Prime31's Play Games and Google billing plug-ins (the services are not rebuilt): a local
// player signs in and out, the overlays print, and every purchase fails, since nothing is paid here.
using System;
using UnityEngine;

namespace Prime31
{
	public static class GPGManager
	{
		public static Action<string> authenticationSucceededEvent, authenticationFailedEvent;
		public static Action userSignedOutEvent;
	}

	public static class PlayGameServices
	{
		static bool signedIn;
		public static bool isSignedIn() => signedIn;
		public static void authenticate() { signedIn = true; GPGManager.authenticationSucceededEvent?.Invoke("local player"); }
		public static void signOut() { signedIn = false; GPGManager.userSignedOutEvent?.Invoke(); }
		public static void showAchievements() => Debug.Log("Achievements overlay opened");
		public static void showLeaderboards() => Debug.Log("Leaderboards overlay opened");
	}

	public static class GoogleIAB
	{
		public static void purchaseProduct(string sku) => Debug.Log("Purchase of " + sku + " failed: not paid");
	}
}
