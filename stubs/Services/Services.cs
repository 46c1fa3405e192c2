// Stand-ins for the ad and analytics plug-ins (Admob interstitial and banner, Google Analytics v3).
// No ad or analytics service is reached: each says what it would do.
using UnityEngine;

// The camera's interstitial-ad script: jflag asks for an interstitial.
public class AdmobGwangGo : MonoBehaviour {
	public bool jflag;
}

// The camera's banner-ad script.
public class playAdbanerC : MonoBehaviour {
	public void hideBanner () {
		Debug.Log("banner hidden");
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen (string title) {
		Debug.Log("analytics screen " + title);
	}
}
