/*
 * Builds the level-select pages for the current world. It creates one grid page for each
 * ElementsPage levels and fills the pages with buttons whose prefab, lock state and stars come
 * from each level's config and the saved data. When the last level played belongs to this world,
 * it also scrolls to the page that holds it.
 */
using UnityEngine;
using System.Collections.Generic;
using DaldeVel.Manager;
using MOBA.JSONParser;
using System.Collections;

public class BH03SelectLevelGridBehaviour : MonoBehaviour {
	public DragPanedPagedIndexerBehaviour DragPanedPagedIndexer;
	public SelectLevelButtonControllerBehaviour ButtonPrefab;
	public SelectLevelButtonControllerBehaviour TimeButtonPrefab;
	public UIGrid PagePrefab;
	public DragPanedPagedIndexerBehaviour Indexer;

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
		
		int[] lastPlay = DaldeVelLoadSaveManager.Singleton.GetLastPlay();
		// Subtracting 1 turns the saved pair into the 0-based indices that GetCurrentWorld and the
		// button loop use.
		int lastWorldPlay = lastPlay[0]-1;
		int lastLevelPlay = lastPlay[1]-1;

		int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		
		int indice = 0;
        // With no match, indice stays 0 and the view stays on page 0.
        if (DaldeVelLoadSaveManager.Singleton.GetCurrentWorld() == lastWorldPlay)
		{
			indice = lastLevelPlay;
		}

        ArrayList levels = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", string.Format("worlds.{0}.levels", currentWorld));
		TotalElements = levels.Count;
		// Ceiling division: 31 levels at 15 per page gives (31 + 14) / 15 = 3 pages, and zero
		// levels gives no pages and no buttons.
		totalPages = (TotalElements + ElementsPage - 1)/ElementsPage;
        int page = indice / ElementsPage;

        // Pages are 768 units wide, so a last level of 20 with 15 per page lands on page 1 and
        // shifts the parent left by 768.
        transform.parent.localPosition -= new Vector3(768, 0, 0) * page;
        Indexer.Position = page;

        for (int i = 0; i < totalPages; i++)
        {
            UIGrid grid = Instantiate(PagePrefab, Vector3.zero, Quaternion.identity) as UIGrid;
            grid.name = string.Format("Page {0}", i);
            grid.transform.parent = transform;
            grid.transform.localScale = Vector3.one;
            pages.Add(grid);
        }

		for(int i = 0; i < TotalElements; i++) {
			
			SelectLevelButtonControllerBehaviour prefab = ButtonPrefab;
			// Level assets are named with 1-based world and level numbers, so world 0 level 0
			// loads candyLevel.1.1; each must exist as a text asset.
			string text = (Resources.Load(string.Format("Levels/candyLevel.{0}.{1}", (currentWorld + 1), (i + 1))) as TextAsset).text;
			Hashtable configLevel = MiniJsonExtensions.hashtableFromJson(text);
            // A level whose type is TIME_LIMIT gets the timed button prefab; any other type, or
            // none, keeps the default prefab.
            if (configLevel.Contains("type") && configLevel["type"].Equals("TIME_LIMIT"))
            {
                prefab = TimeButtonPrefab;
			}
            SelectLevelButtonControllerBehaviour button = Instantiate(prefab, Vector3.zero, Quaternion.identity) as SelectLevelButtonControllerBehaviour;
            button.name = string.Format("{0:00}", (i + 1));
            // The 00 format pads to two digits, so level index 4 shows 05.
            button.Text = string.Format("{0:00}", (i + 1)); 
            button.CurrentLevel = i;
            button.IsLocked = !DaldeVelLoadSaveManager.Singleton.IsLevelUnlocked(currentWorld, i);
            button.CurrentStars = DaldeVelLoadSaveManager.Singleton.GetStarsLevel(currentWorld, i);
            // Integer division puts levels 0 to 14 on page 0 and levels 15 to 29 on page 1.
            button.transform.parent = pages[i / ElementsPage].transform;
            button.transform.localScale = Vector3.one;
            button.transform.localPosition = Vector3.zero;
            button.GetComponentInChildren<DragPanelPager>().indexer = DragPanedPagedIndexer;
			
            buttons.Add(button);
		}
	}
	
	void OnDestroy() {
		pages.Clear();
		pages = null;
		
		buttons.Clear();
		buttons = null;
	}
}
