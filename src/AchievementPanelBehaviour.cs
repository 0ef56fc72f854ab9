/*
 * Shows one achievement on a win panel. Setting Achievement fills the picture and label, Play
 * reports it to the social platform, enables the Next button and waits until OnNextButtonClick
 * sets finished, and ActiveGameCenterClick signs the local user in and reports again on success.
 */
using Alien.Achievements;
using System.Collections;
using UnityEngine;

public class AchievementPanelBehaviour : IWinPanel
{
	private bool finished;
	private AbstractAchievement achievement;

	public AbstractAchievement Achievement
	{
		get
		{
			return this.achievement;
		}
		set
		{
			// Set this before Play runs, because Play reports whatever is stored here; a null
			// value fails on the next line.
			this.achievement = value;
			Debug.Log(this.achievement.TexturePath);
			this.transform.Find("Info/Picture").GetComponent<UITexture>().mainTexture = this.achievement.Texture;
			this.transform.Find("Info/Label").GetComponent<UILabel>().text = this.achievement.Description;
		}
	}

	public override string Title
	{
		get
		{
			return "endgame.win.achievement.title".Localize();
		}
	}

	public void Awake()
	{
	}

	public override IEnumerator Play()
	{
		AchievementSystem.Singleton.ReportSocialAchievement(this.achievement);
		foreach (UIWidget current in this.transform.Find("NextButton").GetComponentsInChildren<UIWidget>())
		{
			current.enabled = true;
		}
		while (!this.finished)
		{
			yield return null;
		}
		yield break;
	}

	public void OnNextButtonClick()
	{
		this.finished = true;
		foreach (UIWidget current in this.transform.Find("NextButton").GetComponentsInChildren<UIWidget>())
		{
			current.enabled = false;
		}
	}

	public void ActiveGameCenterClick()
	{
		// The report is only repeated when authentication succeeds.
		Social.localUser.Authenticate(delegate(bool success)
		{
			if (success)
			{
				AchievementSystem.Singleton.ReportSocialAchievement(this.achievement);
			}
		});
	}
}
