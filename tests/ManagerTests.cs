using System;
using System.Collections;
using System.Collections.Generic;
using DaldeVel.Manager;
using DaldeVel.Util.FSM;
using UnityEngine;
using Xunit;

// The company managers as the game calls them: save data and profiles, progress, session values, the state machine,
// localisation, and the constants lookups over MiniJSON output.
public class ManagerTests
{
	static DaldeVelLoadSaveManager Save { get { return DaldeVelLoadSaveManager.Singleton; } }

	static int Levels(int world)
	{
		return DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds." + world + ".levels").Count;
	}

	public ManagerTests()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = null;
	}

	static void Login(string name)
	{
		Save.ProfileCreateUser(name);
		Save.ProfileSetCurrentUserName(name);
	}

	[Fact]
	public void ProfilesKeepTheirDataApartAndADeletedProfilesDataGoes()
	{
		DateTime review = DateTime.Now;
		Login("Ada");
		Save.SetGold(50);
		Save.SetElement<DateTime>("rate.lastReview", review, true);
		Save.SetElement<double>("app.lifetime", 2.5);
		Login("Bob");
		Assert.Equal(0, Save.GetGold());
		Save.SetGold(7);
		Save.ProfileDeleteUser("Bob");
		Assert.Null(Save.ProfileGetCurrentActiveUser());
		Assert.Equal(new[] { "Ada" }, Save.ProfileGetAllUserNames());
		Login("Bob");
		Assert.Equal(0, Save.GetGold());
		Assert.Equal(2.5, Save.GetElement<double>("app.lifetime"));
		Save.ProfileSetCurrentUserName("Ada");
		Assert.Equal(50, Save.GetGold());
		Assert.Equal(review, Save.GetElement<DateTime>("rate.lastReview", true));
	}

	[Fact]
	public void NextLevelGoesToTheNextWorldAtAWorldsEndAndStopsAfterTheLast()
	{
		int last = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds").Count - 1;
		Save.SetCurrentWorld(0);
		Save.SetCurrentLevel(0);
		Assert.Equal(new[] { 0, 1 }, new[] { Save.GetNextWorld(), Save.GetNextLevel() });
		Save.SetCurrentLevel(Levels(0) - 1);
		Assert.Equal(new[] { 1, 0 }, new[] { Save.GetNextWorld(), Save.GetNextLevel() });
		Save.SetCurrentWorld(last);
		Save.SetCurrentLevel(Levels(last) - 1);
		Assert.Equal(new[] { -1, -1 }, new[] { Save.GetNextWorld(), Save.GetNextLevel() });
	}

	[Fact]
	public void UnlocksAndStarsFollowTheRules()
	{
		Login("Ada");
		Assert.True(Save.IsLevelUnlocked(0, 0));
		Assert.False(Save.IsLevelUnlocked(0, 1));
		Assert.False(Save.IsWorldUnlocked(1));
		Save.UnlockLevel(0, 1, false);
		Save.UnlockWorld(1, false);
		Assert.True(Save.IsLevelUnlocked(0, 1));
		Assert.True(Save.IsWorldUnlocked(1));
		Assert.True(Save.IsLevelUnlocked(1, 0));
		Save.SetCurrentStarsLevel(0, 0, 3);
		Save.SetCurrentStarsLevel(1, 0, 2);
		Assert.Equal(3, Save.GetTotalAcquiredStarsWorld(0));
		Assert.Equal(Levels(0) * 3, Save.GetTotalStarsWorld(0));
		Assert.Equal(5, Save.GetTotalAcquiredStarsGame());
	}

	[Fact]
	public void TempValuesAreConvertedOnRead()
	{
		Save.SetTempElement<float>("currentStars", 2f);
		Save.SetTempElement<string>("StoreLoadSection", "3");
		Assert.Equal(2, Save.GetTempElement<int>("currentStars"));
		Assert.Equal(3, Save.GetTempElement<int>("StoreLoadSection"));
	}

	class Step : MobUIFSMState<List<string>>
	{
		string name;
		MobUIFSMState<List<string>> next;

		public Step(string name, MobUIFSMState<List<string>> next = null)
		{
			this.name = name;
			this.next = next;
		}

		public override void Begin()
		{
			Entity.Add(name + ".Begin " + (StateMachine.CurrentState == this));
			if (next != null) StateMachine.ChangeState(next);
		}

		public override void End() { Entity.Add(name + ".End"); }
		public override void Update() { Entity.Add(name + ".Update"); }
	}

	[Fact]
	public void StateMachineEndsTheOldStateBeforeTheNewOneBeginsEvenWhenABeginChangesState()
	{
		List<string> log = new List<string>();
		MobUIFSM<List<string>> fsm = new MobUIFSM<List<string>>(log);
		fsm.ChangeState(new Step("A"));
		fsm.ChangeState(new Step("B", new Step("C")));
		fsm.Update();
		Assert.Equal(new[] { "A.Begin True", "A.End", "B.Begin True", "B.End", "C.Begin True", "C.Update" }, log);
	}

	[Fact]
	public void PauseAddsTheSessionToTheLifetimeAndResumeStartsANewSession()
	{
		DaldeVelAnalyticsManager analytics = DaldeVelAnalyticsManager.Singleton;
		double lifetime = analytics.LifeTime;
		analytics.SessionStartTime = DateTime.Now.AddMinutes(-10);
		analytics.gameObject.SendMessage("OnApplicationPause", true);
		Assert.InRange(analytics.LifeTime - lifetime, 9.9, 10.1);
		lifetime = analytics.LifeTime;
		analytics.SessionStartTime = DateTime.Now.AddMinutes(-60);
		analytics.gameObject.SendMessage("OnApplicationPause", false);
		Assert.Equal(lifetime, analytics.LifeTime);
		Assert.InRange((DateTime.Now - analytics.SessionStartTime).TotalMinutes, 0, 0.1);
	}

	[Fact]
	public void MissingLocalisationKeyComesBackAsItself()
	{
		Assert.Equal("no.such.key", "no.such.key".Localize());
		Assert.False(DaldeVelLocalizationManager.Singleton.Contains("no.such.key"));
	}

	[Fact]
	public void ConstantsLookupsFollowDottedKeysAndListIndexes()
	{
		Hashtable table = MiniJSON.jsonDecode("{\"saga\": {\"life\": {\"rechargeTimes\": [30, 45]}}, \"1.2\": \"path\"}") as Hashtable;
		Assert.Equal(45, table.GetElement<int>("saga.life.rechargeTimes.1"));
		Assert.Equal("path", table.GetElement<string>("1.2"));
		Assert.False(table.ContainsElement("saga.life.max"));
		Assert.Throws<Exception>(() => table.GetElement<int>("saga.life.max"));
	}
}
