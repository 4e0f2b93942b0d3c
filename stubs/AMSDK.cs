// Stand-in for the maker's ad/config/logging SDK (namespaces AMEvents, AMConfigsParser, AMLogging):
// no ad service is rebuilt; build params are plain fields the host may set; the logger writes through Debug.
using System;
using UnityEngine;

namespace AMEvents.Ad {
	public static class Interstitial {
		public static event Action Impression;

		// No ad is shown here, only logged; the impression is reported at once, as after a shown ad.
		public static void ShowInterstitial() {
			Debug.Log("Ad: interstitial shown");
			if (Impression != null) Impression();
		}
	}
}

namespace AMConfigsParser {
	public static class AMBuildParamsInside {
		public static bool hasBanner;
		public static bool unlock;
		public static string platform = "";
		public static string payment = "";
		public static string build_type = "";
	}
}

namespace AMLogging {
	public class AMLogger {
		readonly string prefix;

		AMLogger(string prefix) { this.prefix = prefix; }

		public static AMLogger GetInstance(string prefix) { return new AMLogger(prefix); }

		public void Log(string message) { Debug.Log(prefix + message); }

		public void LogException(Exception exc) { Debug.LogError(prefix + exc); }
	}
}
