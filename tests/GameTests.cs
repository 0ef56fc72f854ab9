using System.IO;
using System.Linq;
using CandyMazeHost;
using DaldeVel.Manager;
using UnityEngine;
using Xunit;
using Allow = TileObject.MoveAllowResult;
using Ink = TileObject.KeyLockColor;
using Kind = TileObject.TileType;

// The maze played through the host from the level grid, and the rules they rest on.
public class GameTests
{
	const string Hud = "\"GameUI/Camera/Anchor/Panel/";
	const string Tiles = "show \"Level/GameBasics/TileMap\"\n";
	const string Player = "show \"Level/GameBasics/TileMap/Player(Clone)\"\n";

	// Plays `script` in level `level` of world `world`, entered from the main menu through the level grid (the first level
	// passes the cutscene), with Ada's save holding the levels unlocked and more profile keys ("key=value").
	static string Run(int world, int level, string script, params string[] keys)
	{
		string save = Path.GetTempFileName();
		keys = keys.Concat(new[] { 0, level }.Select(l => "worlds.world_" + world + ".level_" + l + ".unlocked=True")).ToArray();
		File.WriteAllText(save, "{\"strings\": {\"profiles.names\": \"Ada\", \"profiles.current\": \"Ada\"" +
			string.Concat(keys.Select(k => ", \"profile[Ada]." + k.Replace("=", "\": \"") + "\"")) + "}}");
		return HostRun.Run("click \"Menu/Camera/Anchor/Panel/PlayButton\"\nclick \"SelectWorld/Camera/Anchor/Worlds/Grid/World " + (world + 1) +
			"/Unlocked/PlayButton\"\nclick \"SelectLevel/Camera/Anchor/Levels/Panel/Grid/Page 0/" + (level + 1).ToString("00") + "/Unlocked\"\n" +
			(world == 0 && level == 0 ? "mouse 480 320 down\nmouse 480 320 up\n" : "") + script, save);
	}

	// Arrow-key steps (U, D, L, R), each left to finish.
	internal static string Keys(string moves)
	{
		return string.Concat(moves.Select(m => "key " + (m == 'U' ? "Up" : m == 'D' ? "Down" : m == 'L' ? "Left" : "Right") + "Arrow 1\nframes 10\n"));
	}

	[Fact]
	public void LevelIsLaidOutFromItsFile()
	{
		string output = Run(0, 1, Tiles);
		Assert.Contains("ok, scene Game", output);
		Assert.Contains("Player(Clone) @-3,-4", output);
		Assert.Contains("Key(Clone) @-3,-2", output);
		Assert.Contains("Hole(Clone) @-2,-3", output);
		Assert.Equal(3, output.Split("Candy(Clone)").Length - 1);
	}

	[Fact]
	public void ArrowKeysWalkAndWallsBlock()
	{
		string output = Run(0, 0, Keys("U") + Player + Keys("RR") + Player);
		Assert.Contains("Player(Clone) @-2,-2", output);
		Assert.Contains("Player(Clone) @0,-2", output);
	}

	[Fact]
	public void DrawnPathLeavesFootprintsAndIsCutByDrawingBack()
	{
		string output = Run(0, 0, "mouse -2 -2 down\nmouse -2 -3\nmouse -2 -4\nmouse -2 -5\nmouse -1 -5\nmouse 0 -5\n" + Tiles + "mouse -1 -5\n" + Tiles +
			"mouse -1 -5 up\nframes 60\n" + Player);
		string cut = output.Substring(output.LastIndexOf("> mouse -1 -5\n"));
		Assert.Contains("FootprintRight(Clone) @-0.5,-5", output);
		Assert.Contains("FootprintRight(Clone) @-1.5,-5", cut);
		Assert.DoesNotContain("FootprintRight(Clone) @-0.5,-5", cut);
		Assert.Contains("Player(Clone) @-1,-5", output);
	}

	[Fact]
	public void CandyKeyLockAndHole()
	{
		string output = Run(0, 1, Keys("DD") + "show " + Hud + "Candy/1\"\n" + Keys("UURUUL") + "frames 30\n" + Player + Keys("RRLDDU") + Player + Keys("RR") +
			"frames 30\n" + Tiles);
		Assert.Contains("Foreground @", output);
		Assert.Contains("tint @-3,-2 rgba(1,0,0,1)", output);
		Assert.Contains("tint @-2,-4 rgba(1,0,0,1)", output);
		Assert.DoesNotContain("Lock(Clone)", output.Substring(output.LastIndexOf("> show")));
		Assert.Contains("tint @0,-4 rgba(0.41,1,0.41,1)", output);
	}

	[Fact]
	public void BombOnAFullCellDoesNothingThenBlowsTheLock()
	{
		string output = Run(0, 1, "mouse -2 -5\ndrag " + Hud + "Bomb\"\nframes 1\nshow " + Hud + "Bomb/Label\"\nmouse -1 -4\ndrag " + Hud + "Bomb\"\nframes 30\n" +
			"show " + Hud + "Bomb/Label\"\n" + Tiles + "save\n", "player.consumable.bombs=2");
		Assert.Contains("Label @0,0 \"2\"", output);
		Assert.Contains("Label @0,0 \"1\"", output);
		Assert.DoesNotContain("Lock(Clone)", output);
		Assert.Contains("profile[Ada].player.consumable.bombs = 1", output);
	}

	[Fact]
	public void PotionGivesTheCapeAndWalksThroughLocks()
	{
		string output = Run(0, 1, "click " + Hud + "Potion\"\nframes 10\n" + Keys("URRR") + Player + "save\n", "player.consumable.potions=1");
		Assert.Contains("SuperCape @", output);
		Assert.Contains("Player(Clone) @0,-4", output);
		Assert.Contains("profile[Ada].player.consumable.potions = 0", output);
	}

	[Fact]
	public void TimeMachineRestoresTheLastSnapshot()
	{
		string output = Run(0, 1, Keys("RUUL") + "frames 10\nclick " + Hud + "TimeMachine\"\nframes 10\n" + Tiles + "show " + Hud + "TimeMachine/Label\"\n",
			"powerup.upgradable.timemachine=2");
		Assert.Contains("Player(Clone) @-2,-2", output);
		Assert.Contains("Key(Clone) @-3,-2", output);
		Assert.Contains("Label @0,0 \"1\"", output);
		// A bomb, then a step onto the hole while it burns: back to the lit bomb beside the lock, then to before the bomb.
		string back = "click " + Hud + "TimeMachine\"\nframes 10\n" + Tiles;
		output = Run(0, 1, "mouse -1 -4\ndrag " + Hud + "Bomb\"\nframes 1\n" + Keys("RU") + "frames 30\n" + back + back + "save\n",
			"player.consumable.bombs=1", "powerup.upgradable.timemachine=2");
		string last = output.Substring(output.LastIndexOf("> click"));
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("InactiveBomb(Clone) @-1,-4", output);
		Assert.DoesNotContain("InactiveBomb(Clone)", last);
		Assert.Contains("Lock(Clone) @0,-4", last);
		Assert.Contains("Player(Clone) @-3,-4", last);
		Assert.Contains("profile[Ada].player.consumable.bombs = 1", output);
	}

	[Fact]
	public void TimeLimitLevelStartsOnItsButton()
	{
		string output = Run(1, 1, "click " + Hud + "Tutorial 10/Button\"\nframes 30\nshow " + Hud + "Time/Label\"\nclick " + Hud + "TimeStart/Start\"\n" +
			"frames 30\nshow " + Hud + "Time/Label\"\n");
		Assert.Contains("Label @0,0 \"60.0\"", output);
		Assert.Contains("Label @0,0 \"59.0\"", output);
	}

	[Fact]
	public void PauseStopsTimeAndInputUntilResumed()
	{
		string output = Run(1, 1, "click " + Hud + "Tutorial 10/Button\"\nclick " + Hud + "TimeStart/Start\"\nframes 30\nclick " + Hud + "PauseButton\"\n" +
			"frames 30\n" + Keys("R") + "show " + Hud + "Time/Label\"\n" + Player + "click " + Hud + "Pause/Resume\"\nkey Escape 1\nkey Escape 1\n" + Keys("R") + Player +
			"show " + Hud + "Time/Label\"\n");
		Assert.Contains("Label @0,0 \"59.0\"", output);
		Assert.Contains("Label @0,0 \"58.", output);
		Assert.Contains("Player(Clone) @-3,-2", output);
		Assert.Contains("Player(Clone) @-2,-2", output);
	}

	[Fact]
	public void TutorialPanelPausesAndMakesItsItemUnlimited()
	{
		string output = Run(0, 3, "show " + Hud + "Tutorial 6\"\nshow " + Hud + "Bomb/Label\"\n" + Keys("R") + Player + "click " + Hud + "Tutorial 6/Button\"\n" +
			Keys("R") + Player + "show " + Hud + "Tutorial 6\"\n");
		Assert.Single(output.Split("Tutorial 6 @").Skip(1));
		Assert.Contains("Label @0,0 \"99\"", output);
		Assert.Contains("Player(Clone) @-3,-2", output);
		Assert.Contains("Player(Clone) @-2,-2", output);
	}

	[Fact]
	public void StuckPlayerLosesAndRetries()
	{
		string output = Run(0, 2, Keys("RRR") + "show " + Hud + "LooseAlert\"\nframes 200\nclick \"LooseUI/Camera/Anchor/Panel/Retry\"\n");
		Assert.Contains("LooseAlert @", output);
		Assert.Contains("ok, scene Loose", output);
		Assert.Contains("ok, scene Game", output);
	}

	[Fact]
	public void FinishingShowsStarsPaysCoinsUnlocksTheNextLevelAndLogsThePlay()
	{
		string output = Run(0, 0, Keys("RRRRDDDDLLLL") + "frames 40\nshow \"WinUI/Camera/Anchor/Stars/Content\"\nframes 150\nsave\n");
		Assert.Contains("ok, scene Win", output);
		Assert.Equal(3, output.Split("Star(Clone)").Length - 1);
		Assert.Contains("scene SelectLevel", output);
		Assert.Contains("profile[Ada].worlds.world_0.level_0.stars = 3", output);
		Assert.Contains("profile[Ada].worlds.world_0.level_1.unlocked = True", output);
		Assert.Contains("profile[Ada].gold = 300", output);
		Assert.Contains("Analytics event: LevelStart", output);
		Assert.Contains("Analytics event: LevelComplete", output);
	}

	[Fact]
	public void FirstAchievementShowsTheBar()
	{
		string output = Run(0, 1, "mouse -1 -4\ndrag " + Hud + "Bomb\"\nframes 1\nshow \"AchievementBar\"\nsave\n", "player.consumable.bombs=1");
		Assert.Contains("AchievementBar @", output);
		Assert.Contains("profile[Ada].achievement.bomb.completed = True", output);
	}

	[Fact]
	public void FinishingTheLastLevelOfAWorldShowsItsAchievementOnce()
	{
		string finish = "click " + Hud + "Tutorial 7/Button\"\nframes 10\nclick " + Hud + "Potion\"\nframes 10\n" + Keys("RRRRRRLLLLLLDDRRRRRR") +
			"frames 5\nshow \"AchievementBar\"\nframes 200\n";
		string output = Run(0, 4, finish + "click \"SelectWorld/Camera/Anchor/Worlds/Grid/World 1/Unlocked/PlayButton\"\n" +
			"click \"SelectLevel/Camera/Anchor/Levels/Panel/Grid/Page 0/05/Unlocked\"\n" + finish + "save\n");
		Assert.Single(output.Split("Label @0,0 \"First world completed!\"").Skip(1));
		Assert.Contains("no object at AchievementBar", output);
		Assert.Contains("profile[Ada].achievement.firstworld.completed = True", output);
	}

	[Fact]
	public void EachProfileHasItsOwnAchievements()
	{
		string finish = Keys("RRRRDDDDLLLL") + "frames 5\nshow \"AchievementBar\"\nframes 200\n";
		string output = Run(0, 0, finish + "click \"SelectLevel/Camera/Anchor/BackButton\"\nclick \"SelectWorld/Camera/Anchor/BackButton\"\n" +
			"click \"Menu/Camera/Anchor/Panel/ProfileButton\"\ntype \"Menu/Camera/Anchor/ProfilePopups/Profile Manager/Profiles/2/Input\" Bob\n" +
			"click \"SelectWorld/Camera/Anchor/Worlds/Grid/World 1/Unlocked/PlayButton\"\nclick \"SelectLevel/Camera/Anchor/Levels/Panel/Grid/Page 0/01/Unlocked\"\n" +
			"mouse 480 320 down\nmouse 480 320 up\n" + finish + "save\n");
		Assert.Equal(2, output.Split("AchievementBar @").Length - 1);
		Assert.Contains("profile[Ada].achievement.firstlevel.currentProgress = 1", output);
		Assert.Contains("profile[Bob].achievement.firstlevel.currentProgress = 1", output);
	}

	// In-process: the Game scene of a level, from a fresh engine.
	static LevelManager Level(int world, int level)
	{
		Engine.Reset();
		MenuScenes.Register();
		StoreScene.Register();
		GameScenes.Register();
		DaldeVelLoadSaveManager.Singleton.SetCurrentWorld(world);
		DaldeVelLoadSaveManager.Singleton.SetCurrentLevel(level);
		return Reload();
	}

	static LevelManager Reload()
	{
		Application.LoadLevel("Game");
		Engine.Frames(2);
		return LevelManager.GetInstance();
	}

	// A player left of one tile of the given kind.
	static Allow Move(Kind type, Ink color = Ink.NONE, int level = 3, Ink playerColor = Ink.NONE, bool super = false)
	{
		Engine.Reset();
		TileMap map = new GameObject("TileMap").AddComponent<TileMap>();
		map.Width = 2;
		map.Height = 1;
		map.PrepareTiles();
		PlayerTileObject player = new GameObject("Player").AddComponent<PlayerTileObject>();
		player.TileMap = map;
		player.tileColor = playerColor;
		player.HasSuperPowers = super;
		TileObject tile = new GameObject("Tile").AddComponent<TileObject>();
		tile.tileType = type;
		tile.tileColor = color;
		tile.level = level;
		map.tileMap[1, 0] = tile;
		return player.IsAllowedToMove(1, 0);
	}

	[Fact]
	public void PlayerMoveRulesPerTileType()
	{
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.WALL));
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.ROCK));
		Assert.Equal(Allow.ALLOWED, Move(Kind.CANDY));
		Assert.Equal(Allow.ALLOWED, Move(Kind.EXIT));
		Assert.Equal(Allow.ALLOWED, Move(Kind.INACTIVE_BOMB));
		Assert.Equal(Allow.ALLOWED_DEFINITE, Move(Kind.SUPER_POTION));
		Assert.Equal(Allow.ALLOWED_DEFINITE, Move(Kind.KEY, Ink.RED));
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.KEY, Ink.RED, 3, Ink.BLUE));
		Assert.Equal(Allow.ALLOWED_DEFINITE, Move(Kind.LOCK, Ink.RED, 3, Ink.RED));
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.LOCK, Ink.RED, 3, Ink.BLUE));
		Assert.Equal(Allow.ALLOWED_DEFINITE, Move(Kind.HOLE, Ink.NONE, 1));
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.HOLE, Ink.NONE, 0));
	}

	[Fact]
	public void PlayerMoveRulesWithSuperPowers()
	{
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.WALL, super: true));
		Assert.Equal(Allow.NOT_ALLOWED, Move(Kind.WALL_2x2_S_No, super: true));
		Assert.Equal(Allow.ALLOWED, Move(Kind.LOCK, Ink.RED, 3, Ink.BLUE, true));
		Assert.Equal(Allow.ALLOWED, Move(Kind.ROCK, super: true));
		Assert.Equal(Allow.ALLOWED, Move(Kind.HOLE, Ink.NONE, 0, Ink.NONE, true));
		Assert.Equal(Allow.ALLOWED_DEFINITE, Move(Kind.INACTIVE_BOMB, super: true));
	}

	// A snapshot of one row between walls: P player, . empty, c candy, k key, L red lock, o hole with a pass left, O used-up hole.
	static LevelSnapshot Row(string row, Ink color = Ink.NONE)
	{
		LevelSnapshot snap = new LevelSnapshot { tileMapSnapshot = new byte[row.Length + 2, 3, 3], color = color, positionY = 1 };
		for (int x = 0; x < row.Length + 2; x++)
		{
			for (int y = 0; y < 3; y++)
			{
				char c = y == 1 && x > 0 && x <= row.Length ? row[x - 1] : '#';
				Kind? type = c == '#' ? Kind.WALL : c == 'c' ? Kind.CANDY : c == 'k' ? Kind.KEY : c == 'L' ? Kind.LOCK : c == 'o' || c == 'O' ? Kind.HOLE : (Kind?)null;
				snap.tileMapSnapshot[x, y, 0] = type == null ? (byte)255 : (byte)type;
				snap.tileMapSnapshot[x, y, 1] = c == 'L' ? (byte)Ink.RED : (byte)255;
				snap.tileMapSnapshot[x, y, 2] = c == 'o' ? (byte)1 : (byte)0;
				if (c == 'P')
				{
					snap.positionX = x;
				}
			}
		}
		return snap;
	}

	[Fact]
	public void BombExplodesOnceAndATileOffTheMapIsLeftOut()
	{
		LevelManager manager = Level(0, 1);
		TileMap map = manager.tileMap;
		BombTileObject bomb = ((GameObject)Object.Instantiate(manager.InactiveBombPrefab)).GetComponent<BombTileObject>();
		bomb.transform.parent = map.transform;
		bomb.SetTilePosition(3, 3);
		map.tileMap[3, 3] = bomb;
		bomb.Activate();
		Engine.Frames(20);
		Assert.True(map.tileMap[4, 3] == null);
		TileObject key = ((GameObject)Object.Instantiate(manager.KeyPrefab)).GetComponent<TileObject>();
		key.transform.parent = map.transform;
		key.SetTilePosition(4, 3);
		map.tileMap[4, 3] = key;
		Engine.Frame();
		Assert.True(key != null);

		TileObject offMap = new GameObject("Candy").AddComponent<TileObject>();
		offMap.transform.parent = map.transform;
		map.PrepareTiles();
		Assert.Equal(key, map.tileMap[4, 3]);
	}

	[Fact]
	public void LoseCheckLooksForAReachableGoalOrAnItemLeft()
	{
		Level(0, 0);
		Assert.False(LevelManager.GameOver.IsOver(Row("P.c")));
		Assert.True(LevelManager.GameOver.IsOver(Row("P.#c")));
		Assert.False(LevelManager.GameOver.IsOver(Row("Poc")));
		Assert.True(LevelManager.GameOver.IsOver(Row("POc")));
		Assert.False(LevelManager.GameOver.IsOver(Row("P.k")));
		Assert.True(LevelManager.GameOver.IsOver(Row("P.k", Ink.BLUE)));
		Assert.True(LevelManager.GameOver.IsOver(Row("PL")));
		Assert.False(LevelManager.GameOver.IsOver(Row("PL", Ink.RED)));
		LevelSnapshot stuck = Row("P#c");
		stuck.bombNumber = 1;
		Assert.False(LevelManager.GameOver.IsOver(stuck));
		C2FLoadSaveManager.BuyDurableItem("TIME_MACHINE");
		Assert.Equal(-1, Reload().GetTimeMachineUsesAvailable());
		Assert.False(LevelManager.GameOver.IsOver(Row("P#c")));
	}

	[Fact]
	public void SnapshotRestoresTilesPlayerCandyAndTime()
	{
		LevelManager manager = Level(0, 1);
		TileMap map = manager.tileMap;
		manager.TakeSnapshot();
		map.tileMap[1, 5].DestroySelf();
		map.tileMap[1, 5] = null;
		map.tileMap[2, 4].level = 0;
		manager.PlayerTile.SetTilePosition(2, 5);
		manager.PlayerTile.ChangeColor(Ink.RED);
		manager.CandyAmount = 2;
		float time = manager.TimeSpent;
		Engine.Frames(5);
		Assert.True(manager.LoadSnapshot());
		Assert.Equal(Kind.KEY, map.tileMap[1, 5].tileType);
		Assert.Equal(Ink.RED, map.tileMap[1, 5].tileColor);
		Assert.Equal(2, map.tileMap[2, 4].level);
		Assert.Equal(new Vector2(1, 3), manager.PlayerTile.GetTilePosition());
		Assert.Equal(Ink.NONE, manager.PlayerTile.tileColor);
		Assert.Equal(0, manager.CandyAmount);
		Assert.Equal(time, manager.TimeSpent);
		Assert.False(manager.IsSnapshotAvailable());
	}

	[Fact]
	public void FinishingAWorldsLastLevelUnlocksTheNextWorldAndKeepsTheBestStars()
	{
		LevelManager manager = Level(0, 4);
		DaldeVelLoadSaveManager save = DaldeVelLoadSaveManager.Singleton;
		manager.CandyAmount = 2;
		manager.EnterExit();
		Assert.Equal(2, save.GetStarsLevel(0, 4));
		Assert.Equal(150, save.GetGold());
		Assert.True(save.IsLevelUnlocked(1, 0));
		Assert.True(save.GetTempElement<bool>("WorldUnlocked"));
		Assert.True(save.GetTempElement<bool>("LevelUnlocked"));
		Engine.Frame();
		manager = Reload();
		manager.CandyAmount = 1;
		manager.EnterExit();
		Assert.Equal(2, save.GetStarsLevel(0, 4));
		Assert.Equal(150, save.GetGold());
		Assert.False(save.GetTempElement<bool>("LevelUnlocked"));
	}
}
