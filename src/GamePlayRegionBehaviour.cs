/*
 * The static Hover mirrors this region's last NGUI hover state; Awake resets it to false.
 */
using UnityEngine;
using DaldeVel.Manager;

public class GamePlayRegionBehaviour : MonoBehaviour
{
    public static bool Hover;
    
    private void  Awake()
    {
        Hover = false;
    }
	
    private void  OnHover(bool isDown)
    {
        Hover = isDown;
    }
}
