using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DaldeVel.Manager.Data;

namespace DaldeVel.Manager
{
	/// <summary>
	/// DaldeVelPopupManager - shows the popups through the scene's popup root (PopupControlBehaviour, CurrentInstance),
	/// the achievement bar and the loading overlay.
	/// </summary>
	public class DaldeVelPopupManager
	{
		#region Singleton Methods
		private static DaldeVelPopupManager singleton;
		public static DaldeVelPopupManager Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new DaldeVelPopupManager();
				}
				return singleton;
			}
		}
		#endregion

		#region Variable
		// The popup root of the scene, set by its PopupControlBehaviour.
		private GameObject currentInstance;
		public GameObject CurrentInstance
		{
			get { return currentInstance; }
			set { currentInstance = value; }
		}

		private PopupControlBehaviour PopupControl
		{
			get { return currentInstance.GetComponent<PopupControlBehaviour>(); }
		}

		/// <summary>
		/// The popups open: every popup is placed under the popup root.
		/// </summary>
		public int PopupCount
		{
			get
			{
				if (currentInstance == null)
				{
					return 0;
				}
				return currentInstance.transform.childCount;
			}
		}

		public bool HasPopupActived
		{
			get { return PopupCount > 0; }
		}

		private LoadingPopupBehaviour loadingInstance;
		public LoadingPopupBehaviour LoadingInstance
		{
			get
			{
				if (loadingInstance == null)
				{
					GameObject loading = new GameObject("Loading");
					UnityEngine.Object.DontDestroyOnLoad(loading);
					GameObject label = new GameObject("Label");
					label.transform.parent = loading.transform;
					label.AddComponent<UILabel>();
					loadingInstance = loading.AddComponent<LoadingPopupBehaviour>();
					loading.SetActive(false);
				}
				return loadingInstance;
			}
		}

		public bool Loading
		{
			get { return LoadingInstance.gameObject.activeSelf; }
			set { LoadingInstance.gameObject.SetActive(value); }
		}
		#endregion

		#region Popups
		public void ShowPopup(string title, string text,
							  string button1Text, ClickDelegate button1Delegate,
							  string button2Text = null, ClickDelegate button2Delegate = null,
							  List<ImageInfo> images = null)
		{
			PopupControl.ShowPopup(title, text, button1Text, button1Delegate, button2Text, button2Delegate, images, true);
		}

		public UIAlertPopup ShowAlertPopup(string title, string text,
										   string button1Text, ClickDelegate button1Delegate,
										   string button2Text = null, ClickDelegate button2Delegate = null,
										   Action onDestroy = null)
		{
			return PopupControl.ShowAlertPopup(title, text, button1Text, button1Delegate, button2Text, button2Delegate, onDestroy);
		}

		public GameObject ShowLifePopup(bool retry)
		{
			return PopupControl.ShowLifePopup(retry);
		}

		public void ShowPromotionalPopup(DaldeVelStoreItem item)
		{
			PopupControl.ShowPromotionalPopup(item);
		}

		/// <summary>
		/// Shows the achievement bar with the achievement's text.
		/// </summary>
		public void ShowAchievement(string id)
		{
			GameObject bar = new GameObject("AchievementBar");
			UnityEngine.Object.DontDestroyOnLoad(bar);
			bar.AddComponent<UIAnchor>();
			GameObject label = new GameObject("Label");
			label.transform.parent = bar.transform;
			label.AddComponent<UILabel>();
			new GameObject("Image").transform.parent = bar.transform;
			bar.AddComponent<AchievementBarBehaviour>().Show(null, id.Localize());
		}

		/// <summary>
		/// Opens the store at its in-app purchase section.
		/// </summary>
		public IEnumerator OpenStoreIAP()
		{
			DaldeVelLoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
			// The scene's UI camera takes no touch while the store is open; the store's back enables it again.
			UICamera cameraUI = NGUITools.FindInParents<UICamera>(currentInstance);
			cameraUI.enabled = false;
			DaldeVelLoadSaveManager.Singleton.SetTempElement<UICamera>("LastSceneCamera", cameraUI);
			Application.LoadLevelAdditive("Store");

			// The store starts on the section of StoreLoadSection; the in-app one is opened once it is there.
			StoreControlBehaviour store = null;
			while (store == null)
			{
				yield return new WaitForEndOfFrame();
				store = UnityEngine.Object.FindObjectOfType(typeof(StoreControlBehaviour)) as StoreControlBehaviour;
			}
			store.LoadIAPSection();
		}
		#endregion
	}
}
