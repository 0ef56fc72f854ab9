/*
 * On Awake, sets the challenge popup title to the localized title plus the current level number,
 * then deactivates the popup.
 */
using UnityEngine;
using System.Collections;

public class ChallengeControlBehaviour : MonoBehaviour
{
	public BH03SocialAvatar SocialAvatarPrefab;
	public Shader AvatarShader;

	private void Awake()
	{
		UILabel title = transform.Find("Title").GetComponent<UILabel>();
		title.text = "popup.game.challenge.title".Localize() + " " + DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
		gameObject.SetActiveRecursively(false);
	}
	
	public void LoadPictures( string playerPictureURL, string friendPictureURL )
	{
		// One coroutine is started for each avatar, each given its own child path and its own URL.
		StartCoroutine(LoadPicture("Friends/PlayerAvatar", playerPictureURL));
		StartCoroutine(LoadPicture("Friends/FriendAvatar", friendPictureURL));
	}
	
	public IEnumerator LoadPicture( string avatarPath, string url )
	{
		return null;
	}
}
