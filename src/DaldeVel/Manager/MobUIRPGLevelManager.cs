/*
 * Shows level-up popups and grants level-up and tutorial rewards. The current level comes from
 * DaldeVelLoadSaveManager, and each level's data comes from the "rpg" section of
 * DaldeVelConstantsManager under keys of the form "levels.N". PopupUnlockLevelUp is the entry
 * point: it either reacts to the level's unlock entry or falls back to PopupRewardLevelUp, whose
 * buttons call GetRewardLevelUp with a multiplier of 1 or 2. Every reward path ends in GetReward,
 * which applies each entry to the saved data through GetRewardElement. Popups that open the store
 * additively first save the current scene name, its UICamera and the store section as temporary
 * elements.
 */
using DaldeVel.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DaldeVel.Manager {

	public class MobUIRPGLevelManager {

		private static MobUIRPGLevelManager singleton = null;
		/// <summary>
		/// Created on first access and then reused, with no locking.
		/// </summary>
		public static MobUIRPGLevelManager Singleton
		{
			get{
				
				if (singleton == null) {
					singleton = new MobUIRPGLevelManager();
				}	
				return singleton;
			}
		}

		public int CurrentLevel
		{
			get
			{
				return DaldeVelLoadSaveManager.Singleton.GetRPGLevel();
			}
		}

		/// <summary>
		/// Returns null when the rpg data has no entry for the current level.
		/// </summary>
		public Hashtable CurrentLevelInfo
		{
			get{

				int currentLevel = CurrentLevel;
				
				string key = string.Format("levels.{0}", currentLevel);
				if (  DaldeVelConstantsManager.Singleton.Contains("rpg",key) ) {
					return DaldeVelConstantsManager.Singleton.GetElement < Hashtable > ("rpg", key);
				} else {
					return null;
				}
			}
		}

		public void PopupUnlockLevelUp()
		{
			Hashtable levelInfo = CurrentLevelInfo;
			if (  levelInfo.Contains("unlock") ) {
				string unlockId = levelInfo.GetElement<string>("unlock.id");
				// The three named unlocks set their save flag and show a one-button popup. They do
				// not show the level reward popup.
				if ( unlockId.Equals("craft") ) {
					DaldeVelLoadSaveManager.Singleton.SetElement < bool > ("unlock.craft", true, true);
					DaldeVelPopupManager.Singleton.ShowPopup(
						"popup.alchemy.title".Localize(),
						"popup.alchemy.text".Localize(),
						"popup.alchemy.button1Text".Localize(),
						((GameObject go) => {
						
						// LoadLevel replaces the current scene, unlike the additive store load
						// below.
						Application.LoadLevel ("Craft");
					})
						);
				} else if ( unlockId.Equals("slotmachine") ) {
					DaldeVelLoadSaveManager.Singleton.SetElement < bool > ("unlock.slotmachine", true, true);
					DaldeVelPopupManager.Singleton.ShowPopup(
						"popup.slotmachine.title".Localize(),
						"popup.slotmachine.text".Localize(),
						"popup.slotmachine.button1Text".Localize(),
						((GameObject go) => {
						
						Application.LoadLevel ("Slotmachine");
					})
						);
				} else if ( unlockId.Equals("store") ) {
					DaldeVelLoadSaveManager.Singleton.SetElement < bool > ("unlock.store", true, true);
					DaldeVelPopupManager.Singleton.ShowPopup(
						"popup.store.title".Localize(),
						"popup.store.text".Localize(),
						"popup.store.button1Text".Localize(),
						((GameObject go) => {
						// Destroys the popup (the button's parent) and records how to get back
						// before Store is loaded additively, which leaves the current scene loaded
						// underneath.
						UnityEngine.Object.Destroy(go.transform.parent.gameObject);
						DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
						UICamera lastCameraController = NGUITools.FindInParents<UICamera>(go);
						DaldeVelLoadSaveManager.Singleton.SetTempElement < UICamera > ("LastSceneCamera", lastCameraController);
						DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("StoreLoadSection", "0");
						Application.LoadLevelAdditive("Store");
					})
						);					
				}
				else {
					//If is a real unlock with items...
					
					
					//Create force unlock delegate
					ClickDelegate unlockDelegate = new ClickDelegate(( GameObject go) => {
						// The unlock popup shows the unlock.images paths with amount -1 and no
						// caption. Its store button opens the section named by unlock.storeSection
						// instead of the fixed "0".
						List < ImageInfo > images = new List<ImageInfo>();
						foreach ( string image in levelInfo.GetElement < ArrayList > ("unlock.images") ) {
							images.Add(new ImageInfo(image, -1, string.Empty) );
						}
						
						DaldeVelPopupManager.Singleton.ShowPopup(
							levelInfo.GetElement<string>("unlock.title").Localize(),
							levelInfo.GetElement<string>("unlock.message").Localize(),
							"popup.gotostore".Localize(),
							((GameObject go2) => {
							UnityEngine.Object.Destroy(go2.transform.parent.gameObject);
							DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
							UICamera lastCameraController = NGUITools.FindInParents<UICamera>(go2);
							DaldeVelLoadSaveManager.Singleton.SetTempElement < UICamera > ("LastSceneCamera", lastCameraController);
							DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("StoreLoadSection", levelInfo.GetElement<string>("unlock.storeSection") );
							Application.LoadLevelAdditive("Store");
						}), null, null, images
							);

						images.Clear ();
						images = null;
					}
					
					);
					
					// Both reward buttons first grant the current level's reward (once, or twice
					// after a Facebook post), then close the reward popup and chain into the
					// unlock popup, so the player sees the reward and then the unlock.
					PopupRewardLevelUp(delegate(GameObject go) {
						GetRewardLevelUp(1f);
						UnityEngine.Object.Destroy(go.transform.parent.gameObject);
						unlockDelegate( go );
						
					}, delegate(GameObject go) {
						
						System.GC.Collect();
						Resources.UnloadUnusedAssets();
						
						BHUtil.Singleton.PostOnFacebook ( "facebook.feed.gamedescription".Localize() );
						
						GetRewardLevelUp(2f);
						UnityEngine.Object.Destroy(go.transform.parent.gameObject);
						unlockDelegate( go );
					});
				}
			} else {
				// Levels with no unlock entry show only the reward popup with its default buttons.
				PopupRewardLevelUp();
			}
		}


		/// <summary>
		/// A level of -1 means the current level. It is resolved once and captured by the default
		/// delegates, so a button grants the reward of the level that was displayed even if the
		/// saved level changes before the click.
		/// </summary>
		public void PopupRewardLevelUp ( ClickDelegate button1Delegate = null, ClickDelegate button2Delegate = null, int level = -1 )
		{
			if ( level == -1 )
			{
				level = CurrentLevel;
			}
			
			Hashtable levelInfo = GetLevelInfo ( level );
			
			
			Hashtable reward =  levelInfo["reward"] as Hashtable;

			ArrayList items = reward["items"] as ArrayList;
			List<ImageInfo> images = new List<ImageInfo>();
			// Each reward item needs image, ammount and name keys; the name is localized and used
			// as the caption.
			foreach ( Hashtable item in items )
			{
				images.Add(
					new ImageInfo( item["image"].ToString(), item.GetElement<int>("ammount"), item["name"].ToString().Localize() )
				);
				
				
			}
			
			// Callers such as PopupUnlockLevelUp pass their own delegates to add steps after the
			// grant. The defaults only grant the reward and close the popup.
			if ( button1Delegate == null )
			{
				button1Delegate = ( GameObject go ) => {
					GetRewardLevelUp(1f, level);
					UnityEngine.Object.Destroy(go.transform.parent.gameObject);
				};
			}
			
			if ( button2Delegate == null )
			{
				button2Delegate = delegate(GameObject go) {

					System.GC.Collect();
					Resources.UnloadUnusedAssets();

					BHUtil.Singleton.PostOnFacebook ( "facebook.feed.gamedescription".Localize() );
					
					GetRewardLevelUp(2f, level);
					UnityEngine.Object.Destroy(go.transform.parent.gameObject);
				};
			}

			// The message key is looked up directly through the localization manager.
			string message = DaldeVelLocalizationManager.Singleton.GetElement ( reward["message"].ToString() );

			DaldeVelPopupManager.Singleton.ShowPopup(
				reward["title"].ToString().Localize(),
				message,
				"popup.getreward".Localize(),
				button1Delegate,
				"popup.sharedoublereward".Localize(),
				button2Delegate, images
			);

			images.Clear ();
			images = null;

		}

		/// <summary>
		/// A multiplier of 1f comes from the plain reward button and 2f from the share button.
		/// </summary>
		public void GetRewardLevelUp ( float multiply, int level = -1 )
		{

			if ( level == -1 )
			{
				level = CurrentLevel;
			}
			
			Hashtable levelInfo = GetLevelInfo ( level );

			ArrayList rewards = levelInfo.GetElement < ArrayList > ("reward.items");
			
			GetReward ( rewards, multiply );
		}
		
		public void GetRewardTutorial ( string tutorial )
		{

			// For example, tutorial "intro" reads "intro.rewards" from the "tutorial" section.
			ArrayList rewards = DaldeVelConstantsManager.Singleton.GetElement < ArrayList > ("tutorial", string.Format("{0}.rewards", tutorial ) );
			
			GetReward ( rewards, 1f );
		}

		public void GetReward ( ArrayList rewards, float multiply = 1 )
		{
			// Entries are applied in list order, and each entry must be a Hashtable.
			foreach ( Hashtable reward in rewards )
			{
				GetRewardElement (reward, multiply );
			}
		}

		public void GetRewardElement ( Hashtable reward, float multiply = 1 )
		{
			// Consumables add to a stored count. For example, ammount 5 with multiplier 2f and 10
			// already held gives 20. The cast truncates, so ammount 3 with 1.5f adds 4.
			if (  reward["type"].ToString().Equals ("consumable") )
			{
				string item = reward["id"].ToString();
				
				if (  !DaldeVelLoadSaveManager.Singleton.Contains ( item, true ) )
				{
					DaldeVelLoadSaveManager.Singleton.SetElement <  int  > ( item, 0, true );
				}
				int ammountReward = reward.GetElement < int > ("ammount");
				int ammountBefore = DaldeVelLoadSaveManager.Singleton.GetElement < int > ( item, true);
				DaldeVelLoadSaveManager.Singleton.SetElement <  int  > ( item, ammountBefore + (int)(ammountReward * multiply), true);
				
			} else {
				// Any other type is stored as an ownership flag set to true under its id, and the
				// multiplier has no effect.
				string item = reward["id"].ToString(); 
				
				if (  !DaldeVelLoadSaveManager.Singleton.Contains ( item, true ) )
				{
					DaldeVelLoadSaveManager.Singleton.SetElement <  bool  > ( item, false, true );
				}
				DaldeVelLoadSaveManager.Singleton.SetElement<bool> ( item, true, true);
			}
		}
		
		private Hashtable GetLevelInfo ( int level )
		{
			// For example, level 3 gives "levels.3". Returns null if the rpg data has no such
			// entry.
			string key = string.Format("levels.{0}", level);
			if (  DaldeVelConstantsManager.Singleton.Contains("rpg",key) ) {
				return DaldeVelConstantsManager.Singleton.GetElement < Hashtable > ("rpg", key);
			} else {
				return null;
			}
		}

	}





}
