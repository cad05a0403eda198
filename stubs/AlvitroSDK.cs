// Stand-in for the AlvitroSDK sign-in/premium service. It is not rebuilt: ShowSDKUI prints a line,
// and Auth answers at once through the registered callback, always "not premium". Only a test's
// own call to AnswerPremiumInTests changes that answer; the game and the start never call it.
using UnityEngine;

namespace AlvitroSDK
{
	public delegate void AuthCallBack(bool isPremiumAccount);

	public static class AlvitroGlobal
	{
		public static void ShowSDKUI(bool show)
		{
			Debug.Log(show ? "[AlvitroSDK] UI shown" : "[AlvitroSDK] UI hidden");
		}
	}

	public static class AlvitroHelper
	{
		static AuthCallBack callBack;
		static bool premium;

		public static void RegisterAuthCallBack(AuthCallBack cb) { callBack = cb; }

		public static void Auth()
		{
			Debug.Log("[AlvitroSDK] Auth: " + (premium ? "premium" : "not premium"));
			if (callBack != null) callBack(premium);
		}

		public static void AnswerPremiumInTests(bool isPremium) { premium = isPremium; }
	}
}
