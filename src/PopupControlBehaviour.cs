/*
 * Hosts popups for one screen. On wake it registers its object as the popup manager's current
 * instance, and on destroy it clears that slot or hands it back. It creates popup, alert, life,
 * daily-reward and promotional prefabs as its own children. The show methods share one sequence:
 * instantiate, parent, reset scale, place, then send Show and fill in data. Static counters,
 * shared by every instance for the whole run, space out how often the timed promotion is shown as
 * screens wake.
 */
using System;
using DaldeVel.Manager;
using DaldeVel.Manager.Data;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Globalization;

public class PopupControlBehaviour : MonoBehaviour
{
	/// <summary>
	/// Marks a gameplay screen; Start skips the daily reward on such screens.
	/// </summary>
	public bool Gameplay;

	public GameObject Popup;
	public GameObject AlertPopup;
	public GameObject LifePopup;
	public GameObject DailyReward;
	public GameObject PromotionalPopup;
	
	/// <summary>
	/// When set, Awake advances the shared promotion counter and may show the timed promotion.
	/// </summary>
	public bool HasCheckPromotionPopup;

	/// <summary>
	/// Static, so the spacing between promotion shows carries across screens and grows each time
	/// one is shown.
	/// </summary>
	public static int PromotionalLoop = 5;
	public static int PromotionalCounter = 0;
	
	/// <summary>
	/// A store screen remembers the instance it covered in LastInstanceScene and hands the slot
	/// back to it in OnDestroy.
	/// </summary>
	public bool Store;
	public GameObject LastInstanceScene;

	private void Awake () {
		if (Store) {
			LastInstanceScene = DaldeVelPopupManager.Singleton.CurrentInstance;
		}
		DaldeVelPopupManager.Singleton.CurrentInstance = gameObject;
		
		if (HasCheckPromotionPopup) {
			CheckPromotionPopup();
		}
	}
	
	private void OnDestroy () {
		// Release the slot only if no later screen has claimed it since.
		if (DaldeVelPopupManager.Singleton.CurrentInstance == gameObject) {
			if (Store) {
				DaldeVelPopupManager.Singleton.CurrentInstance = LastInstanceScene;
			} else {
				DaldeVelPopupManager.Singleton.CurrentInstance = null;
			}
		}
	}
	
	private void Start() {
		// Checks short-circuit left to right, so ShowDaily is consulted only on non-gameplay,
		// non-store screens that have the prefab assigned.
		if (!Gameplay && !Store && DailyReward != null && DaldeVelLoadSaveManager.Singleton.ShowDaily()) {
			GameObject g = Instantiate(DailyReward) as GameObject;
			g.transform.parent = transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = new Vector3(0, 0, -50f);
		}
	}
	
	public void ShowPopup(string title, string text,
						  string button1Text, ClickDelegate button1Delegate,
						  string button2Text, ClickDelegate button2Delegate,
						  List<ImageInfo> images,
						  bool close) {
		GameObject g = Instantiate(Popup) as GameObject;
		g.transform.parent = transform;
		g.transform.localScale = Vector3.one;
		// The popup prefab root is expected to carry UIAnchor and UIPopup; the anchor gets the
		// camera found on the new object or its parents, which now include this host.
		UIAnchor anchor = g.GetComponent<UIAnchor>();
		
		//set parent camera
		anchor.uiCamera = NGUITools.FindInParents<Camera>(g);
		Vector3 pos = anchor.transform.position;
		// Each open popup moves the next one further along negative world z: with PopupCount 2
		// this gives -(1.6+0.3) = -1.9.
		pos.z = -(1.6f+0.15f*DaldeVelPopupManager.Singleton.PopupCount);
		anchor.transform.position = pos;
		
		// The optional BringAnimation is initialised before the Show message, which UIPopup
		// answers by playing its sound; objects without a receiver are ignored.
		BringAnimation animation = g.GetComponent<BringAnimation>();
		if (animation) {
			animation.Initialize();
		}
		//animate the show
		g.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		
		g.GetComponent<UIPopup>().SetData(title, text,
		                                  button1Text, button1Delegate,
		                                  button2Text, button2Delegate,
		                                  images, close);
	}
	
	/// <summary>
	/// Same sequence as ShowPopup but for the alert prefab; it returns the UIAlertPopup so the
	/// caller can keep a handle, and onDestroy runs when the alert is destroyed.
	/// </summary>
	public UIAlertPopup ShowAlertPopup(string title, string text,
						  string button1Text, ClickDelegate button1Delegate,
						  string button2Text, ClickDelegate button2Delegate, Action onDestroy) {
		GameObject g = Instantiate(AlertPopup) as GameObject;
		g.transform.parent = transform;
		g.transform.localScale = Vector3.one;
		// Only x and y of this local position last, because z is replaced below by the world depth
		// derived from the popup count.
		g.transform.localPosition = new Vector3(0,0,-600f);
		UIAnchor anchor = g.GetComponent<UIAnchor>();
		
		//set parent camera
		anchor.uiCamera = NGUITools.FindInParents<Camera>(g);
		Vector3 pos = anchor.transform.position;
		pos.z = -(1.6f+0.15f*DaldeVelPopupManager.Singleton.PopupCount);
		anchor.transform.position = pos;
		
		BringAnimation animation = g.GetComponent<BringAnimation>();
		if (animation) {
			animation.Initialize();
		}
		//animate the show
		g.SendMessage("Show", SendMessageOptions.DontRequireReceiver);

		UIAlertPopup ret = g.GetComponent<UIAlertPopup>();
		ret.SetData(title, text,
		                                  button1Text, button1Delegate,
		                                  button2Text, button2Delegate,
		                                  onDestroy);
		return ret;
	}
	
	/// <summary>
	/// With retry set, SetRetry is broadcast to every component in the new popup's hierarchy before
	/// Show is sent.
	/// </summary>
	public GameObject ShowLifePopup(bool retry) {
		GameObject popup = Instantiate(LifePopup) as GameObject;
		popup.transform.parent = transform;
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = new Vector3(0,0,-400f);
		if (retry) {
			popup.BroadcastMessage("SetRetry", SendMessageOptions.DontRequireReceiver);
		}
		popup.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		return popup;
	}
	
	/// <summary>
	/// Spawns the promotion prefab loaded from Resources, only while the configured date window is
	/// open.
	/// </summary>
	public void ShowPromotionalBlackFriday() {
		if (CheckPromotionAvailable()) {
			GameObject popup = Instantiate(Resources.Load("Promotions/BlackFriday/Promotion")) as GameObject;
			popup.transform.parent = transform;
			popup.transform.localScale = Vector3.one;
			popup.transform.localPosition = new Vector3(0,0,-100f);
		}
	}
	
	/// <summary>
	/// Unlike the timed promotion, this shows unconditionally and passes the store item to the
	/// popup's behaviour.
	/// </summary>
	public void ShowPromotionalPopup(DaldeVelStoreItem item) {
		GameObject popup = Instantiate(PromotionalPopup) as GameObject;
		popup.transform.parent = transform;
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = new Vector3(0,0,-100f);
		popup.GetComponent<PromotionalPopupBehaviour>().SetData(item);
	}
	
	/// <summary>
	/// Runs once per Awake when enabled. Trace with loop 5 and counter 0: the counter goes 0 to 1,
	/// 2, 3 and 4 over four visits, and the fifth visit shows. The loop then grows by half, rounded
	/// down, to 7, and the counter restarts at 0, so the next show is seven visits later; loops
	/// then go 10, 15 and so on.
	/// </summary>
	private void CheckPromotionPopup() {
		if (PromotionalCounter % PromotionalLoop == PromotionalLoop-1) {
			ShowPromotionalBlackFriday();
			PromotionalLoop += (int)((float)PromotionalLoop*0.5f);
			PromotionalCounter = -1; // counts the new loop from the next visit
		}
		// The modulo keeps the counter within 0..PromotionalLoop-1.
		PromotionalCounter = (PromotionalCounter+1)%PromotionalLoop;
	}
	
	/// <summary>
	/// Reads a two-entry periods constant as start and end dates in MM/dd/yyyy, parsed with the
	/// invariant culture; ParseExact throws on any other format. The window is half-open in local
	/// time: it opens at the start date's midnight and closes at the end date's midnight.
	/// </summary>
	private bool CheckPromotionAvailable() {
		ArrayList list = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("periods", "valentineflashsale");
		DateTime dateTime = DateTime.ParseExact(list[0].ToString(), "MM/dd/yyyy", 
			System.Globalization.CultureInfo.InvariantCulture);
		DateTime endTime = DateTime.ParseExact(list[1].ToString(), "MM/dd/yyyy", 
			System.Globalization.CultureInfo.InvariantCulture);
		DateTime now = DateTime.Now;
		return now >= dateTime && now < endTime;
	}
}
