using UnityEngine;
using DaldeVel.Manager;
using GALBENO;

namespace BH02.Mission {
	/// <summary>
	/// All the possible mission actions that can be triggered in game to try to increase an mission progress.
	/// </summary>
	public enum MissionActionType {
		/// <summary>
		/// Members are numbered implicitly in declaration order across all these lines, so
		/// inserting one in the middle shifts every later value.
		/// </summary>
		SlideSlime, JumpHeight, JumpDistance, StayOnAir, WalkQuicksand, CollectCoin, JumpOverQuicksand, EvadeGhost,
		EvadeGhostSingleOne, DoubleJump, CrowFlight, Toasty, Climb, CollectEmeralds, CollectGoldGhost, CollectGhost, Die,
		VanishGhost, RunFaster, CollectComboCoin, Shout, WalkPerfectly, UseCrow, JumpFromObstacleToObstacle, HoldDogsDistance,
		GetOutDogsDust, InviteFriend, SocialFriend, EnterOnPortal, BuyUpgrade, CollideBreakableObstacle, MixPotion, Run, SlideDown,
		Discover, EnterInstantKillObstacle, RideMummyMonkey, EnterWater, ActivePowerup, DestroyTombsWithMummyMonkey, UseStick,
		JumpPropeller, DestroyTombs
	}
}
