/*
 * Two user kinds: Guest (value 0) and Facebook (value 1).
 */
using UnityEngine;
using DaldeVel.Util.PersistenceHandlers;

namespace DaldeVel.Manager
{
	public enum DaldeVelUserType {
		Guest, Facebook
	}
}
