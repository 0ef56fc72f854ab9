/*
 * Draws an IMGUI button that calls BHCommunity.Singleton.ShowMoreGames, plus a label showing
 * screen DPI and resolution.
 */
using UnityEngine;

public class TestCatalogBehaviour : MonoBehaviour {
    void OnGUI(){
        if (GUI.Button(new Rect(10,10,150,100),"Catalog"))
        {
            BHCommunity.Singleton.ShowMoreGames();
        }

        GUI.Label(new Rect(10,10,150,200), "DPI " +Screen.dpi + " Resolution " + Screen.currentResolution);
    }
}
