// Stand-in for the Unity Ads service (no ad network is reached from here): in test mode an ad is
// ready once initialised and showing it hands Finished to the callback; outside test mode none
// is ever ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool _initialized;
		static bool _testMode;

		public static void Initialize (string gameId, bool testMode)
		{
			_initialized = true;
			_testMode = testMode;
		}

		public static bool IsReady ()
		{
			return _initialized && _testMode;
		}

		public static void Show (string placementId, ShowOptions options)
		{
			ShowResult result = IsReady () ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log ("Advertisement: test video shown, " + result);
			options.resultCallback?.Invoke (result);
		}
	}
}
