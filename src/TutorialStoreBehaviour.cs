/*
 * Runs a store tutorial as a state machine over the store UI. Awake makes the mask and cursor
 * sprites transparent. It keeps this object only when the temp flag "tutorial.store.start" is true
 * and the value under SaveId is absent or zero, and it writes 1 under SaveId whenever the flag is
 * true. Start disables SceneBackControl and sends StartTutorial, which builds the FSM in
 * TutorialStoreSelectSectionState; Update then ticks the FSM every frame. Changes to the section
 * and item lists, and the OpenSection, OpenItem and BuyItem messages, are passed to the current
 * TutorialStoreBaseState, while the sprite coroutines keep isAnimating counted.
 */
using DaldeVel.Util.FSM;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldeVel.Manager;
using Tutorial.Store;

public class TutorialStoreBehaviour : MonoBehaviour {

	//The index of this tutorial to get more information about reading useful data.
	public int TutorialSectionIndex;
	public string ItemId;
	public string SaveId;

	public GameObject BuyButton;
	public StoreControlBehaviour StoreControl;
	public UIDraggablePanel DraggablePanel;
	public UIDraggablePanel UpgradableDraggablePanel;
	public GameObject[] OtherButtons;
	public SceneBackControlBehaviour SceneBackControl;

	/// <summary>
	/// Null until StartTutorial runs, so Update and NotifyFSM skip the state machine before then.
	/// </summary>
	private MobUIFSM<TutorialStoreBehaviour> fsm;

	private GameObject mask;
	private GameObject cursor;
	private UISprite cursorSprite;

	private List<GameObject> buttonSections = new List<GameObject>();
	private List<GameObject> items = new List<GameObject>();

	private GameObject buyButtonItem;

	//Property to how many objects keep line animations running.
	private int isAnimating;

	/*-----------------------------------------*/
	/*				 PROPERTIES	 			   */
	/*-----------------------------------------*/
	public MobUIFSM<TutorialStoreBehaviour> FSM {
		get { return fsm; }
		set { fsm = value; }
	}

	public List<GameObject> ButtonSections {
		get { return buttonSections; }
		set { buttonSections = value; }
	}

	public List<GameObject> Items {
		get { return items; }
		set { items = value; }
	}

	/// <summary>
	/// Looked up once, under the child "Mask Area"; that child must exist, or reading .gameObject
	/// on the null lookup throws.
	/// </summary>
	public GameObject Mask {
		get {
			if(mask == null) {
				mask = transform.Find("Mask Area").gameObject;
			}
			return mask;
		}
	}

	public GameObject Cursor {
		get {
			if(cursor == null) {
				cursor = transform.Find("Cursor").gameObject;
			}
			return cursor;
		}
	}

	public UISprite CursorSprite {
		get {
			if(cursorSprite == null) {
				cursorSprite = Cursor.transform.Find("Sprite").GetComponent<UISprite>();
			}
			return cursorSprite;
		}
	}

	/// <summary>
	/// Counts the sprite coroutines that are running, so overlapping ones add up: ShowMask and
	/// ShowCursor together give 2, and this stays true until both have finished waiting.
	/// </summary>
	public bool IsAnimating {
		get { return isAnimating != 0; }
	}

	public GameObject BuyButtonItem {
		get { return this.buyButtonItem; }
		set { this.buyButtonItem = value; }
	}

	/*-----------------------------------------*/
	/*				 UNITY METHODS	 		   */
	/*-----------------------------------------*/
	void Awake() {
		isAnimating = 0;
		
		//Hide the mask.
		foreach(UISprite sprite in Mask.GetComponentsInChildren<UISprite>()) {
			// Alpha 0 hides each mask sprite until ShowMask tweens it to opaque white.
			sprite.color = new Color(1, 1, 1, 0);
		}

		//Hide the cursor.
		CursorSprite.color = new Color(1, 1, 1, 0);

		string tutorialKey = SaveId;

		bool saveExists = DaldeVelLoadSaveManager.Singleton.ContainsTemp("tutorial.store.start") 
		&& DaldeVelLoadSaveManager.Singleton.GetTempElement<bool>("tutorial.store.start");
		bool tutorialSessionExists = DaldeVelLoadSaveManager.Singleton.Contains(SaveId, true)
		&& (DaldeVelLoadSaveManager.Singleton.GetElement<int>(SaveId, true) != 0);

		if(saveExists) {
			if(tutorialSessionExists) {
				Destroy(this.gameObject);
			} else {//Senao, executa o tutorial normalmente.
			}

			// Reached even right after Destroy, because Unity destroys objects only after the
			// current frame, so the key always ends at 1 when the flag is set.
			DaldeVelLoadSaveManager.Singleton.SetElement<int>(tutorialKey, 1, true);
		}else{
			Destroy(this.gameObject);
		}

	}

	// Use this for initialization
	void Start () {
		SceneBackControl.enabled = false;
		MobUIRPGLevelManager.Singleton.GetRewardTutorial("store");
		
		// SendMessage reaches the private StartTutorial, and it also reaches any other component
		// on this object that has a method of that name.
		this.gameObject.SendMessage("StartTutorial", SendMessageOptions.DontRequireReceiver);
	}

	// Update is called once per frame
	void Update() {
		if(fsm != null) {
			fsm.Update();
		}
	}

	/*-----------------------------------------*/
	/*				 CUSTOM METHODS	 		   */
	/*-----------------------------------------*/
	private void StartTutorial() {
		fsm = new MobUIFSM<TutorialStoreBehaviour> (this);
		fsm.ChangeState (new TutorialStoreSelectSectionState());
	}

	//Call methods on current state.
	private void OpenSection() {
		((fsm.CurrentState as TutorialStoreBaseState)).OpenSection();
	}

	private void OpenItem() {
		((fsm.CurrentState as TutorialStoreBaseState)).OpenItem();
	}

	private void BuyItem() {
		((fsm.CurrentState as TutorialStoreBaseState)).BuyItem();
	}

	//Adds some object to the list notifying FSM if have.
	public void AddSection(GameObject button) {
		buttonSections.Add(button);
		// Lets the current state react to the list change; before the FSM exists, the change is
		// only stored.
		NotifyFSM();
	}

	public void RemoveSection(GameObject button) {
		buttonSections.Remove(button);
		NotifyFSM();
	}

	public void AddItem(GameObject item) {
		items.Add (item);
		NotifyFSM ();
	}

	public void RemoveItem(GameObject item) {
		items.Remove (item);
		NotifyFSM ();
	}

	//Call Update inside current state.
	private void NotifyFSM() {
		if(fsm != null) {
			((fsm.CurrentState as TutorialStoreBaseState)).UpdateItem();
		}
	}
	
	/*-----------------------------------------*/
	/*			 SPRITE ANIMATIONS	    	   */
	/*-----------------------------------------*/
	private IEnumerator PlayCursorAnimation() {
		isAnimating++;

		GameObject cursor = transform.Find("Cursor").gameObject;

		// Tilts to 30 degrees over 0.3 s. The 0.9 s wait holds the tilt for about 0.6 s before it
		// turns back, 1.2 s in all.
		TweenRotation.Begin(cursor, 0.3f,  Quaternion.Euler(30, 0, 0));
		yield return new WaitForSeconds(0.9f);

		TweenRotation.Begin(cursor, 0.3f, Quaternion.Euler(0, 0, 0));
		yield return new WaitForSeconds(0.3f);

		isAnimating--;
	}

	private IEnumerator ShowMask() {
		isAnimating++;

		//Show the mask.
		foreach(UISprite sprite in Mask.GetComponentsInChildren<UISprite>()) {
			TweenColor.Begin(sprite.gameObject, 0.6f, Color.white);
		}

		yield return new WaitForSeconds(0.6f);

		isAnimating--;
	}

	private IEnumerator HideMask() {
		isAnimating++;
		
		//Hide the mask.
		foreach(UISprite sprite in Mask.GetComponentsInChildren<UISprite>()) {
			TweenColor.Begin(sprite.gameObject, 0.3f, new Color(1, 1, 1, 0));
		}

		yield return new WaitForSeconds(0.3f);

		isAnimating--;
	}

	private IEnumerator ShowCursor() {
		isAnimating++;
		
		TweenColor.Begin(CursorSprite.gameObject, 1.0f, Color.white);

		yield return new WaitForSeconds(1.0f);

		isAnimating--;
	}

	private IEnumerator HideCursor() {
		isAnimating++;
		
		TweenColor.Begin(CursorSprite.gameObject, 0.2f, new Color(1, 1, 1, 0));

		// Waits 0.3 s although the fade takes 0.2 s, so IsAnimating stays true a little past the
		// end of the fade.
		yield return new WaitForSeconds(0.3f);

		isAnimating--;
	}
}
