/*
 * Declares a component whose OnEnable and OnDisable handlers have empty bodies.
 */
using UnityEngine;
using DaldeVel.Manager;

public class GamePauseControlBehaviour : MonoBehaviour 
{
	void OnEnable ()
	{
	}
	
	void OnDisable()
	{
	}
}
