/*
 * Starts the rate flow through the rate manager on every click.
 */
using DaldeVel.Manager;
using UnityEngine;

public class RateWorldButtonBehaviour : MonoBehaviour
{
	void OnClick () 
    {
        DaldeVelRateManager.Rate();
	}
}
