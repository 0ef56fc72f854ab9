/*
 * Two leaderboard scopes: Friends (value 0) and General (value 1).
 */
using UnityEngine;
using P31RestKit;
using DaldeVel.Manager.Exceptions;
using Amazon;

namespace DaldeVel.Manager.Data {
	public enum LeaderboardType {
		Friends						,General
	}
}
