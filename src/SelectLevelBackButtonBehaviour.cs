/*
 * Returns to the SelectWorld scene when the button is clicked.
 */
using UnityEngine;
using DaldeVel.Manager;
using DaldeVel.BroadcastReceivers;

public class SelectLevelBackButtonBehaviour : MonoBehaviour {
	void OnClick() {
		Application.LoadLevel("SelectWorld");
	}
}
