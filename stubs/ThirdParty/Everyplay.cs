// Stand-in for the Everyplay plugin's component: keeps the app's client settings; nothing is recorded or uploaded.
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	static Everyplay mShared;

	public string clientId;
	public string clientSecret;
	public string redirectURI;

	public static Everyplay SharedInstance
	{
		get
		{
			if (mShared == null)
			{
				GameObject go = new GameObject("Everyplay");
				DontDestroyOnLoad(go);
				mShared = go.AddComponent<Everyplay>();
			}
			return mShared;
		}
	}
}
