using UnityEngine;

namespace SelteMex
{
	public class AdIDs
	{
		//Admob Alert
		public static string AdmobBannerID;
		public static string AdmobInterID;

		//Leadbolts Ad
		public static string LeadboltAppTrackerID;

		//Heyzap
		public static string HeyZapPublisherKey;
		
		//Flurry
		public static string FlurryID;

		// Google Analytics
		public static string PackageName;
		public static string GoogleAnalyticsID;

		//Package and App Name
		public static string AppName;
		public static string AppBundleID;

		public static string UnityAdID;
	}
}
