/*
 * Drives the sequence shown after a level is won. Start records a new high score, requests a
 * friend to beat, then starts Play. Play logs a LevelComplete analytics event, runs the stars
 * panel, may show an ad, and finally runs the end panel. Each panel is activated, runs its Show,
 * Play and Hide coroutines in turn, and is then destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldeVel;
using DaldeVel.Manager;

public class WinControlBehaviour : MonoBehaviour
{
	public StarsPanelBehaviour StarsPanel;
	
	public FacebookLoginPanelBehaviour FacebookLoginPanel;
	public FacebookPermissionPanelBehaviour FacebookPermissionPanel;
	public FacebookBeatFriendPanelBehaviour FacebookBeatFriendPanel;
	
	public LikeFacebookPanelBehaviour LikePanel;
	public RatePanelBehaviour RatePanel;
	public FacebookInvitePanelBehaviour FacebookInvitePanel;
	
	public EndPanelBehaviour EndPanel;
	
	public AudioClip ShowPopup;
	public AudioClip HidePopup;
	
	// Use this for initialization
	void Start ()
	{		
		// Update World Levels High Score
		int world = DaldeVelSagaManager.Singleton.CurrentUser.World;
		int level = DaldeVelSagaManager.Singleton.CurrentUser.Level;
		int currentScore = DaldeVelSagaManager.Singleton.CurrentUser.Score;
		
		// Set New High Score
		if (currentScore > DaldeVelLoadSaveManager.Singleton.GetHighScoreLevel(world, level))
		{
			DaldeVelLoadSaveManager.Singleton.SetHighScoreLevel(world, level, currentScore);
		}

		// Getting Beat Friend
		RequestBeatFriend();
		
		// Start playing win panels
		StartCoroutine(Play());
	}
	
	IEnumerator Play()
	{
		Dictionary<string, string> paramLevel = new Dictionary<string, string>();
		int stars = 0;
		
		if (DaldeVelLoadSaveManager.Singleton.ContainsTemp("currentStars"))
		{
			stars = DaldeVelLoadSaveManager.Singleton.GetTempElement<int>("currentStars");
		}
		
		System.DateTime startTime = System.DateTime.UtcNow;
		if (DaldeVelLoadSaveManager.Singleton.ContainsTemp("TimeOnGameStart"))
		{
			startTime = DaldeVelLoadSaveManager.Singleton.GetTempElement<System.DateTime>("TimeOnGameStart");
		}
		
		paramLevel.Add("Cake", "" + stars);
		// Elapsed whole seconds since TimeOnGameStart, truncated, so 95.7 s gives 95. Without a
		// stored start time the value is 0.
		paramLevel.Add("TimeSeconds", "" + (int)(System.DateTime.UtcNow - startTime).TotalSeconds);
		
		CandyAnalytics.Singleton.LogEvent("LevelComplete" + DaldeVelLoadSaveManager.Singleton.GetCurrentAnalyticsLevel(), false, paramLevel);
		
		//=======//
		// Stars //
		//=======//
		
		// Play Star Panel
		IWinPanel currentPanel = StarsPanel;
		
		int world = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		int level = DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
		
		// Activates the panel's GameObject so it is visible before its Show animation.
		currentPanel.active = true;
		
		yield return StartCoroutine(currentPanel.Show());
		
		yield return StartCoroutine(currentPanel.Play());
		
		yield return StartCoroutine(currentPanel.Hide());
		
		Destroy(currentPanel.gameObject);
		
		//=======//
		// Ads   //
		//=======//
		
		bool shouldShowAds = DaldeVelSagaManager.Singleton.CurrentUser.Score > 5;
		bool showingAds = true;
		if (shouldShowAds)
		{
			if (BHAds.Singleton.HasVideo())
			{
				BHAds.Singleton.ShowVideoAds(()=>{
					showingAds = false;
				}, ()=>{
					showingAds = false;
				});
			}
			else 
			{
				if (BHAds.Singleton.HasInterstitial())
				{
					BHAds.Singleton.ShowIntersitialAds(()=>{
						showingAds = false;
					}, ()=>{
						showingAds = false;
					});
				}
				else
				{
					showingAds = false;
					BHAds.Singleton.CacheInterstitial();
				}
			}
			
			
			// Waits frame by frame until the ad's success or failure callback clears showingAds.
			while(showingAds)
			{
				yield return null;
			}
		}

		//===========//
		// Finish    //
		//===========//

		// Play End Panel
		currentPanel = EndPanel;
		currentPanel.active = true;
		
		yield return StartCoroutine(currentPanel.Show());
		
		yield return StartCoroutine(currentPanel.Play());
		
		yield return StartCoroutine(currentPanel.Hide());
		
		Destroy(currentPanel.gameObject);
	}
	
	public void RequestBeatFriend()
	{
		// Only a logged-in user posts the beat-level feed and asks for friends to beat; both use
		// the score built from world and level.
		if (DaldeVelSagaManager.Singleton.IsLogged) 
		{
			int world = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
			int level = DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
			int scoreFeed = DaldeVelSagaSocialFacade.ConvertWorldLevelToScore(world, level);

			// Feed Beat Level
			DaldeVelSagaSocialFacade.FeedBeatLevel(scoreFeed);
			
			// Request Beat Friend
			DaldeVelSagaSocialFacade.RequestBeatFriends(scoreFeed, (List<DaldeVelAvatar> friends) => {
				
				Debug.Log("Beat Friend " + friends.Count);
				if (friends.Count > 0)
				{
					// Picks one friend at random for the beat-friend panel; an empty list leaves
					// the panel's friend unchanged.
					FacebookBeatFriendPanel.Friend = friends[UnityEngine.Random.Range(0, friends.Count)];
				}
				
			}, null);
		}
	}
}
