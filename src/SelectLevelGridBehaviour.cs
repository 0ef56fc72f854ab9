/*
 * Builds the level-select pages for the current world. It creates one grid page for each
 * ElementsPage levels and fills the pages with buttons whose lock state and stars come from the
 * saved data. Buttons use one prefab, are scaled by 1.2 and are handed the shared pager indexer.
 * The scroll position is left as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using DaldeVel.Manager;

public class SelectLevelGridBehaviour : MonoBehaviour {
	public DragPanedPagedIndexerBehaviour DragPanedPagedIndexer;
	public SelectLevelButtonControllerBehaviour ButtonPrefab;
	public UIGrid PagePrefab;
	
	private List<SelectLevelButtonControllerBehaviour> buttons;
	public List<SelectLevelButtonControllerBehaviour> Buttons { 
		get {
			return buttons;
		}
		set {
			buttons = value;
		}
	}
	
	private List<UIGrid> pages;
	
	public int TotalElements = 30;
	public int ElementsPage = 15;
	
	private int totalPages;
	
	void Awake() {
		pages = new List<UIGrid>();
		buttons = new List<SelectLevelButtonControllerBehaviour>();
		
		int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		System.Collections.ArrayList levels = DaldeVelConstantsManager.Singleton.GetElement<System.Collections.ArrayList>("levels", string.Format("worlds.{0}.levels", currentWorld));
		// The level count from the constants replaces the inspector value of TotalElements.
		TotalElements = levels.Count;
		
		// With 31 levels at 15 per page, 31 / 15 is about 2.07, which rounds up to 3 pages; zero
		// levels gives no pages.
		totalPages = Mathf.CeilToInt((float)TotalElements/(float)ElementsPage);

        for (int i = 0; i < totalPages; i++)
        {
            UIGrid grid = Instantiate(PagePrefab, Vector3.zero, Quaternion.identity) as UIGrid;
            grid.name = string.Format("Page {0}", i);
            grid.transform.parent = transform;
            grid.transform.localScale = Vector3.one;
            pages.Add(grid);
        }

		for(int i = 0; i < TotalElements; i++) {
            SelectLevelButtonControllerBehaviour button = Instantiate(ButtonPrefab, Vector3.zero, Quaternion.identity) as SelectLevelButtonControllerBehaviour;
            button.name = string.Format("{0:00}", (i + 1));
            button.Text = string.Format("{0:00}", (i + 1));
            button.CurrentLevel = i;
            button.IsLocked = !DaldeVelLoadSaveManager.Singleton.IsLevelUnlocked(currentWorld, i);
            button.CurrentStars = DaldeVelLoadSaveManager.Singleton.GetStarsLevel(currentWorld, i);
            // Integer division puts levels 0 to 14 on page 0 and levels 15 to 29 on page 1.
            button.transform.parent = pages[i / ElementsPage].transform;
            button.transform.localScale = Vector3.one*1.2f;
            button.transform.localPosition = Vector3.zero;
            button.GetComponentInChildren<DragPanelPager>().indexer = DragPanedPagedIndexer;
			
            buttons.Add(button);
		}
	}
	
	/// <summary>
	/// Clearing drops only the list references; the pages and buttons are children of this object
	/// and are destroyed with it.
	/// </summary>
	void OnDestroy() {
		pages.Clear();
		pages = null;
		
		buttons.Clear();
		buttons = null;
	}
}
