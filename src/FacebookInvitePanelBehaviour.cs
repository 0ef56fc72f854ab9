/*
 * Win panel that asks the player to invite friends. Play requests random friends, starts a
 * portrait load for up to the first three, enables Next, and waits until finished is set by Next
 * or by a completed invite.
 */
using DaldeVel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookInvitePanelBehaviour : IWinPanel
{
	private bool finished;

	public override string Title
	{
		get
		{
			return "endgame.win.invite.title".Localize();
		}
	}

	public override IEnumerator Play()
	{
		DaldeVelSagaSocialFacade.GetRandomPlayerFriends(delegate(List<DaldeVelAvatar> friends)
		{
			// Only slots 1 to 3 exist under Content/Friends, so the loop stops at three or at the
			// list's end, whichever comes first; slot i+1 gets friends[i].
			for (int i = 0; i < 3; i++)
			{
				if (i >= friends.Count)
				{
					break;
				}
				base.StartCoroutine(this.SetPicture(this.transform.Find(string.Format("Content/Friends/{0}/Portrait", i + 1)).GetComponent<UITexture>(), friends[i]));
			}
		}, null);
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

	public void OnInviteButtonClick()
	{
		if (!this.finished)
		{
			DaldeVelSagaSocialFacade.InviteSpecificFriends(delegate(int friendsAmmount)
			{
				this.finished = true;
				CandyAnalytics.Singleton.LogEvent("SocialInviteFriend", false, null);
			}, null);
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

	public IEnumerator SetPicture(UITexture texture, DaldeVelAvatar avatar)
	{
		if (!string.IsNullOrEmpty(avatar.ImagePath))
		{
			using (WWW www = new WWW(avatar.ImagePath))
			{
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					texture.mainTexture = www.texture;
				}
				// Widgets under the portrait's parent are marked changed so they redraw after the
				// download, even when it failed.
				foreach (UIWidget current in texture.transform.parent.GetComponentsInChildren<UIWidget>())
				{
					current.MarkAsChanged();
				}
			}
		}
		yield break;
	}
}
