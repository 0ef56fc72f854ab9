using DaldeVel.Manager;
using UnityEngine;


internal enum RequestDataStatus {
	LOADING,
	OFFLINE,
	ONLINE,
	NULL
}

public delegate void ClickDelegate (GameObject gameObject);
