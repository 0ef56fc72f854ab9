// Stand-in for the AdColony Unity plugin: no video or V4VC ad is ever available, unless a test sets VideoAvailable; then a shown video finishes on the next frame.
using UnityEngine;

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate();
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;

	// Set by a test to pretend that the network has a video to show.
	public static bool VideoAvailable = false;

	static string[] mZones = new string[0];

	public static void Configure(string app_version, string app_id, params string[] zone_ids) { mZones = zone_ids; }

	// The plugin has no device identifiers outside a device.
	public static string GetDeviceID() { return ""; }
	public static string GetODIN1() { return ""; }
	public static string GetOpenUDID() { return ""; }

	public static bool IsVideoAvailable(string zone_id = null) { return VideoAvailable; }
	public static bool IsV4VCAvailable(string zone_id = null) { return VideoAvailable; }

	public static int GetV4VCAmount() { return GetV4VCAmount(DefaultZone()); }
	public static int GetV4VCAmount(string zone_id) { return 0; }
	public static string GetV4VCName() { return GetV4VCName(DefaultZone()); }
	public static string GetV4VCName(string zone_id) { return ""; }

	public static bool ShowVideoAd() { return ShowVideoAd(DefaultZone()); }
	public static bool ShowVideoAd(string zone_id) { return Play(zone_id, false); }
	public static bool ShowV4VC(bool popup_result) { return ShowV4VC(popup_result, DefaultZone()); }
	public static bool ShowV4VC(bool popup_result, string zone_id) { return Play(zone_id, true); }
	public static void OfferV4VC(bool popup_result) { OfferV4VC(popup_result, DefaultZone()); }
	public static void OfferV4VC(bool popup_result, string zone_id) { Play(zone_id, true); }

	static string DefaultZone() { return mZones.Length > 0 ? mZones[0] : null; }

	static bool Play(string zone_id, bool v4vc)
	{
		if (!IsVideoAvailable(zone_id)) return false;
		if (OnVideoStarted != null) OnVideoStarted();
		AdColonyVideo video = new GameObject("AdColonyVideo").AddComponent<AdColonyVideo>();
		video.zone = zone_id;
		video.v4vc = v4vc;
		return true;
	}

	// The video "plays" for one frame, then the plugin reports the end (and the reward).
	class AdColonyVideo : MonoBehaviour
	{
		public string zone;
		public bool v4vc;

		void Update()
		{
			Destroy(gameObject);
			if (OnVideoFinished != null) OnVideoFinished();
			if (v4vc && OnV4VCResult != null) OnV4VCResult(true, GetV4VCName(zone), GetV4VCAmount(zone));
		}
	}
}
