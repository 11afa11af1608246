// Stand-ins for the game's other scripts that src/ reaches: the camera script (SmoothFollow), the ad
// object found as "admob" (Admob) and the sign-in receiver beside GameControl (SignInReceiver).
// No ad or sign-in service is reached here: each call prints one line.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
}

public class Admob : MonoBehaviour {
	bool loaded;

	void RequestInterstitial() {
		loaded = true;
		Debug.Log("Interstitial requested");
	}

	void ShowInterstitial() {
		Debug.Log(loaded ? "Interstitial shown" : "No interstitial loaded");
		loaded = false;
	}
}

public class SignInReceiver : MonoBehaviour {
	void SignIn() { Debug.Log("SignIn: no sign-in service can be reached here"); }
}
