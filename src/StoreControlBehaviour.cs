using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldeVel.Manager;
using DaldeVel.Util.Element;
using DaldeVel.Util.Element.Component;
using DaldeVel.Util.Element.Tween;
using DaldeVel.Game.InApp;

/// <summary>
/// This is the class that represent the store
/// </summary>
public class StoreControlBehaviour : MonoBehaviour
{
	/// <summary>
	/// Button's Prefab
	/// </summary>
	public Object PrefabButton;
	/// <summary>
	/// The section buttons GameObject
	/// </summary>
	public Transform SectionButtons;
	/// <summary>
	/// The minimum quantity of items to enable the drag panel of the item
	/// </summary>
	public int MinItemsDrag;
	/// <summary>
	/// The PanelDraggable that holds the item
	/// </summary>
	public GameObject DraggableItemPanel;
	/// <summary>
	/// A reference to the general panel
	/// </summary>
	public GameObject GeneralPanel;
	/// <summary>
	/// The Group prefab GameObject
	/// </summary>
	public GameObject GroupPrefab;
	/// <summary>
	/// The item prefab GameObject
	/// </summary>
	public GameObject ItemPrefab;
	/// <summary>
	/// The index of the IAP
	/// </summary>
	public int IAPIndex;
	
	/// <summary>
	/// The data to be loaded in the group panel, like IAPs, special offers, shinies, etc...
	/// </summary>
	private Hashtable data;
	
	/// <summary>
	/// The Current Panel being shown
	/// </summary>
	private GameObject currentPanel;
	/// <summary>
	/// List of the items to be instantiated
	/// </summary>
	private Transform items;
	/// <summary>
	///  DragPanel that holds the items in the Store
	/// </summary>
	private Transform dragBase;
	/// <summary>
	/// Scene Background sprite reference
	/// </summary>
	private UISprite backgrounSprite;

	/// <summary>
	/// The list of StoreItemBehaviour
	/// </summary>
	private List<StoreItemBehaviour> itemList;
	/// <summary>
	/// List of GameObjects which are the group items
	/// </summary>
	private List<GameObject> groupList;
	/// <summary>
	/// List of the StoreTabDragButtonBehaviour scripts
	/// </summary>
	private List<StoreTabDragButtonBehaviour> buttonTabRefList;
	/// <summary>
	/// Pager component reference
	/// </summary>
	private DragPanelPager pager;
	/// <summary>
	/// The selected StoreItemBehaviour
	/// </summary>
	private StoreItemBehaviour selectedItem;
	/// <summary>
	/// The current index of the section being shown
	/// </summary>
	private int currentIndex;
	private TutorialStoreBehaviour tutorial;
	
	//----------------------------------------------------------- Getters & Setters

	/// <summary>
	/// Gets or sets the data to be loaded in the group panel, like IAPs, special offers, shinies, etc...
	/// </summary>
	/// <value>The data.</value>
	public Hashtable Data
	{
		get { return data; }
		set { data = value; }
	}
	
	/// <summary>
	/// Gets or sets the drag base.
	/// </summary>
	/// <value>The drag base.</value>
	public Transform DragBase
	{
		get
		{
			// Cached after the first successful find; while "ItemsPanel/DragBase" is missing this
			// stays null and the lookup is retried on each access.
			if(dragBase == null)
			{
				dragBase = transform.Find("ItemsPanel/DragBase");
			}
			return dragBase;
		}
		set { dragBase = value; }
	}
	
	/// <summary>
	/// Gets or sets the backgroun sprite reference
	/// </summary>
	/// <value>The backgroun sprite.</value>
	public UISprite BackgrounSprite
	{
		get
		{
			// Stays null when "Panel/Base" has no UISprite, and the lookup is then retried on the
			// next access.
			if(backgrounSprite == null)
			{
				Transform bg = transform.Find("Panel/Base");
				if(bg != null)
				{
					backgrounSprite = bg.GetComponent<UISprite>();
				}
			}
			return backgrounSprite;
		}
	}

	/// <summary>
	/// Gets the pager reference
	/// </summary>
	/// <value>The pager.</value>
	public DragPanelPager Pager
	{
		get
		{
			if(pager == null)
			{
				// Requires DragBase to resolve, since GetComponent is called on it directly.
				pager = DragBase.GetComponent<DragPanelPager>();
			}
			return pager;
		}
	}

	/// <summary>
	/// Gets or sets the list of StoreItemBehaviour
	/// </summary>
	/// <value>The item list.</value>
	public List<StoreItemBehaviour> ItemList
	{
		get { return itemList; }
		set { itemList = value; }
	}

	/// <summary>
	/// Gets or sets the current section's index 
	/// </summary>
	/// <value>The current index.</value>
	public int CurrentIndex
	{
		get { return currentIndex; }
		set { currentIndex = value; }
	}

	/// <summary>
	/// Gets or sets the selected item.
	/// </summary>
	/// <value>The selected item.</value>
	public StoreItemBehaviour SelectedItem
	{
		get{ return selectedItem; }
		set{ selectedItem = value; }
	}

	//----------------------------------------------------------- Methods
	
	/// <summary>
	/// Startup
	/// </summary>
	public void Awake()
	{	
		// Must be set before LoadSectionProcess reads its x position to time the slide-out.
		currentPanel = GeneralPanel;
		
		// The lists are created before SetGroups, which fills buttonTabRefList.
		itemList = new List<StoreItemBehaviour>();
		groupList = new List<GameObject>();
		buttonTabRefList = new List<StoreTabDragButtonBehaviour>();

		// Load the store data from the constants
		data = DaldeVelConstantsManager.Singleton.GetElement<Hashtable>("store", string.Empty);

		selectedItem = null;

		DaldeVelLoadSaveManager.Singleton.SetTempElement<bool>("tutorial.store.start", true);
		// May be null; every tutorial call in this class is guarded for that.
		tutorial = FindObjectOfType(typeof(TutorialStoreBehaviour)) as TutorialStoreBehaviour;
		// Runs last because it reads data["groups"] and registers each section button with the
		// tutorial.
		SetGroups();
	}

	/// <summary>
	/// Initialization call after Awake
	/// </summary>
	public void Start()
	{
		if(DaldeVelPopupManager.Singleton.LoadingInstance != null)
		{
			// Moves the loading wheel off screen while the store is open; OnDestroy puts it back
			// at the origin.
			DaldeVelPopupManager.Singleton.LoadingInstance.transform.position = new Vector3(-1000f, -1000f, 0f);
		}

		// Defaults to the first section when no "StoreLoadSection" temp value is stored.
		int sectionId = 0;

		if(DaldeVelLoadSaveManager.Singleton.ContainsTemp("StoreLoadSection"))
		{
			sectionId = DaldeVelLoadSaveManager.Singleton.GetTempElement<int>("StoreLoadSection");
		}

		// Start runs after Awake, so the section buttons already exist when LoadSection styles
		// them.
		LoadSection(sectionId);
	}

	/// <summary>
	/// Raises the destroy event, resets the loading wheel position
	/// </summary>
	public void OnDestroy()
	{
		if(DaldeVelPopupManager.Singleton.LoadingInstance != null)
		{
			DaldeVelPopupManager.Singleton.LoadingInstance.transform.position = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Updates the data.
	/// </summary>
	public void UpdateData()
	{
		foreach(StoreItemBehaviour item in ItemList)
		{
			item.UpdateData();
		}
	}

	/// <summary>
	/// Loads the given item
	/// </summary>
	/// <param name='item'>
	/// the item to be loaded
	/// </param>
	public virtual void LoadItem(StoreItemBehaviour item)
	{
		// Passing null clears the selection without scrolling.
		if(selectedItem != null)
		{
			selectedItem.Selected = false;
		}
		
		selectedItem = item;

		if(selectedItem != null)
		{
			MakeElementFitOnScreen(selectedItem);
		}
		
		if(item != null)
		{
			selectedItem.Selected = true;
		}
	}

	/// <summary>
	/// Loads the IAP section
	/// </summary>
	public void LoadIAPSection()
	{
		LoadSection(IAPIndex);
	}

	/// <summary>
	/// Loads the section given by index
	/// </summary>
	/// <param name='index'>
	/// the section's id to be loaded
	/// </param>
	public void LoadSection(int index)
	{
		// The index is not range-checked here; LoadSectionProcess uses it to index data["groups"].
		currentIndex = index;
		for(int i = 0; i < buttonTabRefList.Count; i++)
		{
			string currentSprite = (i == index)
				? "Store/Sections/button_selected"
				: "Store/Sections/button_normal";

			StoreTabDragButtonBehaviour section = buttonTabRefList[i];
			// Only the selected tab loses its hover colour and shows its arrow.
			section.GetComponent<UIButtonColor>().enabled = (i != currentIndex);
			section.transform.Find("Background").GetComponent<UISprite>().spriteName = currentSprite;
			var arrow = section.transform.Find("Arrow").GetComponent<UISprite>();
			arrow.enabled = i == currentIndex;
		}

		// Cancels any load still running, including its LoadGeneralPanel, so two loads never
		// interleave.
		StopAllCoroutines();
		StartCoroutine("LoadSectionProcess");
	}

	/// <summary>
	/// Reloads the current section
	/// </summary>
	public void ReloadSection()
	{
		LoadSection(currentIndex);
	}	

	/// <summary>
	/// The process to load section with a delay like slide motion
	/// </summary>
	public IEnumerator LoadSectionProcess()
	{
		// Slide-out time scales with the distance left to x 1000, e.g. x 120 gives 0.3 * 0.88 =
		// 0.264 s, and x 1000 gives 0.
		float progress = currentPanel.transform.localPosition.x / 1000f;
		float startAnimation = 0.3f * (1 - progress);
		TweenPosition.Begin(currentPanel.gameObject, startAnimation, new Vector3(1000f, 0f, 0f));

		yield return new WaitForSeconds(startAnimation);
		
		// Loads on which type of panel to show
		currentPanel = GeneralPanel;

		// Slides the panel back in to x 120 while the new items are built.
		TweenPosition.Begin(currentPanel.gameObject, 0.3f, new Vector3(120f, 0f, 0f));
		
		// Destroy the panel elements
		foreach(StoreItemBehaviour item in ItemList)
		{
			// Each item is also removed from the tutorial so it keeps no destroyed objects.
			NGUITools.Destroy(item.gameObject);
			if(tutorial != null) tutorial.RemoveItem(item.gameObject);
		}
		ItemList.Clear();

		foreach(GameObject group in groupList)
		{
			NGUITools.Destroy(group);
		}
		groupList.Clear();

		ArrayList sections = data["groups"] as ArrayList;
		// Expects each entry of "groups" to be a Hashtable whose "items" is an ArrayList of item
		// id strings.
		ArrayList items = (sections[currentIndex] as Hashtable)["items"] as ArrayList;

		// Resets the scroll to the top before any new item is added.
		ReAdjustPanel();

		yield return StartCoroutine(LoadGeneralPanel(items));
	}

	/// <summary>
	/// Loads the general panel
	/// </summary>
	private IEnumerator LoadGeneralPanel(ArrayList items)
	{
		var grid = currentPanel.GetComponentInChildren<BH02UIStoreGrid>();
		// indexGroup counts every id, including unavailable ones, while itemIndex counts only
		// created items; ids [a, b unavailable, c] give "1 Item 0" and "3 Item 1".
		int indexGroup = 1;
		bool first = true;
		int itemIndex = 0;
		
		foreach(string id in items)
		{
			if(DaldeVelStoreManager.Singleton.CheckAvaibleItem(id))
			{
				GameObject item = Instantiate(ItemPrefab) as GameObject;

				item.transform.parent = grid.transform;
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;
				item.name = indexGroup + " Item " + (itemIndex++);
				
				var storeItem = item.GetComponent<StoreItemBehaviour>();

				storeItem.StoreControl = this;
				storeItem.SetData(id);
								
				ItemList.Add(storeItem);
				if(tutorial != null) tutorial.AddItem(item);
				
				grid.Reposition();

				// Runs once, on the first available item, leaving nothing selected.
				if(first)
				{
					SelectedItem = null;
					if(ItemList.Count > 0)
						LoadItem(null);
					first = false;
				}
				
				// Builds one item per frame; unavailable ids cost no frame.
				yield return null;
			}
			indexGroup++;
		}
	}

	/// <summary>
	/// Creates the groups.
	/// </summary>
	private void SetGroups()
	{
		var sectionList = data["groups"] as ArrayList;
		int sectionIndex = 0;

		// Button order follows the section order, so each Index matches the section position that
		// LoadSection uses.
		foreach(Hashtable section in sectionList)
		{
			GameObject button = Instantiate(PrefabButton) as GameObject;
			button.transform.parent = SectionButtons;
			button.transform.localScale = Vector3.one;
			button.transform.localPosition = Vector3.zero;

			// The label child is optional, but the "Image" child is required.
			if(button.transform.Find("Label") != null)
				button.transform.Find("Label").GetComponent<UILabel>().text = section["name"].ToString().Localize();

			// Image
			var image = button.transform.Find("Image").GetComponent<UISprite>();
			image.spriteName = section["image"] as string;
			image.MakePixelPerfect();
			// Scales the image to the pixel size of its sprite area, e.g. a UV width of 0.25 on a
			// 512 px texture gives 128.
			image.transform.localScale = new Vector3(
				image.outerUV.width * image.mainTexture.width,
				image.outerUV.height * image.mainTexture.height, 1);

			var storeSectionButton = button.GetComponent<StoreTabDragButtonBehaviour>();

			storeSectionButton.Index = sectionIndex;
			storeSectionButton.StoreControl = this;
			storeSectionButton.gameObject.name = "Component " + sectionIndex;

			buttonTabRefList.Add(storeSectionButton);
			if(tutorial != null) tutorial.AddSection(button);
			sectionIndex++;
		}

		var grid = SectionButtons.GetComponentInChildren<UIGrid>();
		if(grid != null)
		{
			grid.Reposition();
			// Lays the tabs out now and clears the pending flag so it is not done again.
			grid.repositionNow = false;
		}
	}

	/// <summary>
	/// Scrolls the draggable panel back to the top by zeroing the y of its position and of its clip
	/// range; x is kept.
	/// </summary>
	public void ReAdjustPanel()
	{
		var panel = currentPanel.transform.Find("Panel").GetComponent<UIDraggablePanel>();
		panel.ResetPosition();
		
		var newPos = panel.transform.localPosition;
		newPos.y = 0;
		panel.transform.localPosition = newPos;
		
		var panelPanel = panel.GetComponent<UIPanel>();
		var newRange = panelPanel.clipRange;
		newRange.y = 0;
		panelPanel.clipRange = newRange;
	}

	/// <summary>
	/// Scrolls so the item's depth below the panel top ends up between 0 and 220. With the item at
	/// y -300 and the panel at 0, dY 300 clamps to 220, newY is 80, and the panel moves by 80.
	/// </summary>
	private void MakeElementFitOnScreen(StoreItemBehaviour storeItem)
	{
		var panel = currentPanel.transform.Find("Panel");

		const float MIN_Y = 0;
		const float MAX_Y = 220;

		// The minus sign is a must
		float dY = -(storeItem.transform.localPosition.y + panel.localPosition.y);
		dY = Mathf.Clamp(dY, MIN_Y, MAX_Y);
		float newY = -(dY + storeItem.transform.localPosition.y);

		float dDy = panel.localPosition.y;

		var spring = panel.GetComponent<SpringPanel>();
		// Removes any running spring so it does not pull the panel against the relative move.
		if(spring) Destroy(spring);
		panel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, (newY - dDy), 0));
	}
}
