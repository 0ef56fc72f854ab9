/*
 * On Awake, restores the world scroller to the saved last world. It shifts this panel left by one
 * grid cell per world, moves the clip range to match and sets the page indexer.
 */
using UnityEngine;

using DaldeVel.Manager;


public class OpenLastWorldBehaviour : MonoBehaviour {

	public DragPanedPagedIndexerBehaviour Indexer;

    void Awake()
    {
        if(DaldeVelLoadSaveManager.Singleton.Contains("lastWorldPlayed", true))
        {
            int lastWorldPlayed = DaldeVelLoadSaveManager.Singleton.GetElement<int>("lastWorldPlayed", true);

            // A saved -1 jumps to page Indexer.Count and resets the saved value to 0 for the next
            // visit.
            if (lastWorldPlayed == -1)
            {
                lastWorldPlayed = Indexer.Count;
                DaldeVelLoadSaveManager.Singleton.SetElement<int>("lastWorldPlayed", 0, true);
            }

            // For example, world 2 with a cellWidth of 700 puts the panel at x -1400; the clip
            // range is offset by a fixed 700 per world.
            this.transform.localPosition = new Vector3(-this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth * lastWorldPlayed, 54,-1f);

            this.GetComponent<UIPanel>().clipRange = new Vector4(700 * lastWorldPlayed, 0, 1024, 590);
            
            Indexer.Position = lastWorldPlayed;
        }
    }
}
