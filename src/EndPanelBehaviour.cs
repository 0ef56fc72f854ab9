/*
 * Final win panel that shows either the recorded gameplay video or static artwork, then sends the
 * player to world selection, level selection or a replay. Awake picks the video or the artwork
 * branch from whether a recording exists. Play fills the video thumbnail and then yields every
 * frame with no exit, and the button handlers load the next scene.
 */
using GALBENO;
using DaldeVel;
using DaldeVel.Manager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndPanelBehaviour : IWinPanel
{
	private bool videoPLaying;

	public override string Title
	{
		get
		{
			return "endgame.win.terminal.title".Localize();
		}
	}

	private void Awake()
	{
		if (EveryplayBH.Singleton.HasVideo())
		{
			this.transform.Find("Content/Info/Video").gameObject.SetActive(true);
			this.transform.Find("Content/Info/Artwork").gameObject.SetActive(false);
		}
		else
		{
			this.transform.Find("Content/Info/Artwork").gameObject.SetActive(true);
			this.transform.Find("Content/Info/Video").gameObject.SetActive(false);
		}
	}

	public override IEnumerator Play()
	{
		// The game object is captured so the thumbnail callback can check whether the panel was
		// destroyed before the texture arrived.
		GameObject currentGO = base.gameObject;
		EveryplayBH.Singleton.ShowThumbmail(delegate(Texture2D texture)
		{
			if (currentGO != null)
			{
				currentGO.transform.Find("Content/Info/Video/Video").GetComponent<UITexture>().mainTexture = texture;
			}
		}, null);
		while (true)
		{
			yield return null;
		}
	}

	public IEnumerator PlayVideoButtonClick()
	{
		// videoPLaying blocks repeat clicks for 1.5 seconds after a playback starts.
		if (!this.videoPLaying)
		{
			this.videoPLaying = true;
			Debug.Log("clickButton");
			EveryplayBH.Singleton.playLastRecord();
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Level", DaldeVelLoadSaveManager.Singleton.GetCurrentAnalyticsLevel() + string.Empty);
			CandyAnalytics.Singleton.LogEvent("SocialVideoShare", false, dictionary);
			yield return new WaitForSeconds(1.5f);
			this.videoPLaying = false;
		}
		yield break;
	}

	public void OnSelectWorldButtonClick()
	{
		Application.LoadLevel("SelectWorld");
	}

	public void OnNextLevelButtonClick()
	{
		int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		int nextWorld = DaldeVelLoadSaveManager.Singleton.GetNextWorld();
		// A next world that differs from the current one sends the player to world selection;
		// otherwise the level list of the same world opens.
		if (nextWorld != currentWorld)
		{
			Application.LoadLevel("SelectWorld");
		}
		else
		{
			Application.LoadLevel("SelectLevel");
		}
	}

	public void OnRetryButtonClick()
	{
		int life = DaldeVelSagaManager.Singleton.UpdateLife();
		// The game reloads only while UpdateLife returns more than zero; zero or less opens the
		// life popup instead.
		if (life > 0)
		{
			Application.LoadLevel("Game");
		}
		else
		{
			DaldeVelPopupManager.Singleton.ShowLifePopup(false);
		}
	}
}
