// Stand-in for Unity Ads: no ad network is reached here; an ad shown is a printed line.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool ready;

		public static void Initialize(string gameId) {
			ready = true;
			Debug.Log("Unity Ads initialised: " + gameId);
		}

		public static bool IsReady() { return ready; }
		public static void Show() { Debug.Log("Unity ad shown"); }
	}
}
