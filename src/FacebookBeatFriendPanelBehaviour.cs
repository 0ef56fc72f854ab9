/*
 * Win panel that shows the player and a beaten friend side by side. Play starts one SetPicture
 * coroutine per avatar without waiting for them, runs the animation sequence, enables the Next
 * button and then waits until finished is set. finished is set either by the Next button or by a
 * successful share through the social facade; a failed share shows an error popup and leaves the
 * panel waiting.
 */
using DaldeVel;
using DaldeVel.Manager;
using System;
using System.Collections;
using UnityEngine;

public class FacebookBeatFriendPanelBehaviour : IWinPanel
{
	public GameObject FriendPrefab;
	private bool finished;
	/// <summary>
	/// Must be set before Play, because SetPicture reads the friend's ImagePath.
	/// </summary>
	private DaldeVelAvatar friend;

	public DaldeVelAvatar Friend
	{
		get
		{
			return this.friend;
		}
		set
		{
			this.friend = value;
		}
	}

	public override string Title
	{
		get
		{
			return "endgame.win.beat.title".Localize();
		}
	}

	public override IEnumerator Play()
	{
		base.StartCoroutine(this.SetPicture(base.transform.Find("Content/Info/Me"), DaldeVelSagaManager.Singleton.CurrentUser, false));
		// The pictures load concurrently; PlayLaserAnimation still finds the Element children
		// because SetPicture instantiates them before its first yield.
		base.StartCoroutine(this.SetPicture(base.transform.Find("Content/Info/Friend"), this.Friend, true));
		yield return base.StartCoroutine(this.PlayLaserAnimation());
		foreach (UIWidget current in this.transform.Find("NextButton").GetComponentsInChildren<UIWidget>())
		{
			current.enabled = true;
		}
		Debug.Log("Beat " + this.finished);
		while (!this.finished)
		{
			yield return null;
		}
		yield break;
	}

	public void OnShareButtonClick()
	{
		// Once finished is set, further share clicks are ignored.
		if (!this.finished)
		{
			DaldeVelSagaSocialFacade.FeedBeatFriend(this.friend, delegate
			{
				this.finished = true;
				CandyAnalytics.Singleton.LogEvent("SocialBeatFriendShare", false, null);
			}, delegate(string message)
			{
				DaldeVelPopupManager.Singleton.ShowAlertPopup("popup.error.title".Localize(), message, "popup.error.button".Localize(), delegate(GameObject gameObject)
				{
				}, null, null, null);
			});
		}
	}

	public void OnNextButtonClick()
	{
		this.finished = true;
		foreach (UIWidget current in this.transform.Find("NextButton").GetComponentsInChildren<UIWidget>())
		{
			current.enabled = false;
		}
	}

	public IEnumerator SetPicture(Transform parent, DaldeVelAvatar avatar, bool isFriend)
	{
		// Each call creates one Element under parent; the same prefab serves both the player and
		// the friend, which differ only in sprites and arrow position.
		GameObject go = UnityEngine.Object.Instantiate(this.FriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		go.name = "Element";
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		string arrowSprite = "End Game/Beat/up";
		string borderSprite = "General/Friends/Border/me";
		if (isFriend)
		{
			arrowSprite = "End Game/Beat/down";
			borderSprite = "General/Friends/Border/friend";
			Vector3 localScale = go.transform.Find("Arrow").localScale;
			go.transform.Find("Arrow").localScale = localScale;
			go.transform.Find("Arrow").localPosition = new Vector3(0f, -125f, 1f);
		}
		go.transform.Find("Arrow").GetComponent<UISprite>().spriteName = arrowSprite;
		go.transform.Find("Avatar/Border").GetComponent<UISprite>().spriteName = borderSprite;
		// An empty path, or a download error, keeps the prefab's default portrait.
		if (!string.IsNullOrEmpty(avatar.ImagePath))
		{
			UITexture texture = go.transform.Find("Avatar/Portrait").GetComponent<UITexture>();
			using (WWW www = new WWW(avatar.ImagePath))
			{
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					texture.mainTexture = www.texture;
				}
			}
		}
		yield break;
	}

	public IEnumerator PlayLaserAnimation()
	{
		Vector3 laserPos = new Vector3(500f, -320f, 5f);
		// The two weld animations run one after the other, followed by a half-second pause.
		yield return base.StartCoroutine(this.PlayWeldAnimation(base.transform.Find("Content/Info/Me/Element/Avatar/Portrait").GetComponent<UITexture>()));
		yield return base.StartCoroutine(this.PlayWeldAnimation(base.transform.Find("Content/Info/Friend/Element/Avatar/Portrait").GetComponent<UITexture>()));
		yield return new WaitForSeconds(0.5f);
		yield break;
	}

	public IEnumerator PlayWeldAnimation(UITexture texture)
	{
		yield return null;
		yield break;
	}
}
