/*
 * Scrolls the world-selection panel to the page of the last world played, when one has been saved;
 * otherwise the panel keeps its scene position.
 */
using UnityEngine;

using DaldeVel.Manager;

public class BH03OpenLastWorldBehaviour : MonoBehaviour {
	public DragPanedPagedIndexerBehaviour Indexer;
	
	void Awake () {
		if (DaldeVelLoadSaveManager.Singleton.Contains("lastWorldPlayed", true)){
			int lastWorld = DaldeVelLoadSaveManager.Singleton.GetElement<int>("lastWorldPlayed", true);
			// Pages are 700 units apart. Moving the panel left and its clip range right by the
			// same amount keeps the view on one page: world 2 gives x -1400 and clip x 1400.
			transform.localPosition = new Vector3(-700 * lastWorld, 54, -1);
			GetComponent<UIPanel>().clipRange = new Vector4(700*lastWorld, 0, 1024, 590);
			Indexer.Position = lastWorld;
		}
	}
}
