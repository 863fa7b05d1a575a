// Stand-in of the ad SDK (not its code): there is no ad service here. It keeps its settings, logs
// each ad request with its placement, and its NetworkHandler answers that the ad server failed.
using UnityEngine;

namespace SelteMex
{
	public static class TenlogixAds
	{
		public const int BannerTopLeftPosition = 0;
		public const int ScreenOrientation_Landscape = 1;
		public static bool tenlogixAdsSdk_initialized;

		public static void setConfig (bool testMode, string packageName, string appName, string version, NetworkHandler networkHandler, int orientation)
		{
			AdIDs.PackageName = packageName;
			AdIDs.AppName = appName;
			Debug.Log ("TenlogixAds.setConfig " + packageName);
			networkHandler.RequestAdSettings ();
		}

		public static void init (string data)
		{
			tenlogixAdsSdk_initialized = true;
			Debug.Log ("TenlogixAds.init " + (data ?? "without settings"));
		}

		public static void getBanner (string placement, int position, bool show)
		{
			Debug.Log ("TenlogixAds.getBanner " + placement);
		}

		public static void getInterestitial (string placement)
		{
			Debug.Log ("TenlogixAds.getInterestitial " + placement);
		}

		public static void getExitAd (string placement)
		{
			Debug.Log ("TenlogixAds.getExitAd " + placement);
		}
	}

	public class NetworkHandler
	{
		readonly PELDERIXNetworkHandlerDelegate handlerDelegate;

		public NetworkHandler (PELDERIXNetworkHandlerDelegate handlerDelegate)
		{
			this.handlerDelegate = handlerDelegate;
		}

		/// <summary>Asks the ad server for the ad settings; there is none here, so the answer is a failure.</summary>
		internal void RequestAdSettings ()
		{
			handlerDelegate.NetworkCallFailure ("no ad server");
		}
	}

	public static class AdNetworkID_Android
	{
		public static void SendFeedbackMail ()
		{
			Application.OpenURL ("mailto:?subject=" + System.Uri.EscapeDataString (AdIDs.AppName ?? ""));
		}
	}
}
