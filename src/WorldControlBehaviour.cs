/*
 * Declares BackType, with four back targets, and BringDirection, with four sides.
 */
using DaldeVel.Manager;
using UnityEngine;
using GALBENO;

public enum BackType {
	BACK,
	CLOSE,
	SHOP,
	GAME
}

public enum BringDirection{
	LEFT, RIGHT, BOTTOM, TOP
}
