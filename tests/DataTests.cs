using System.Collections;
using System.IO;
using System.Linq;
using CandyMazeHost;
using DaldeVel.Manager;
using MOBA.JSONParser;
using UnityEngine;
using Xunit;

// The game's data in src/Resources, read through the game's own loaders.
public class DataTests
{
	[Fact]
	public void EveryListedLevelLoadsIntoItsTiles()
	{
		Engine.Reset();
		StringWriter log = new StringWriter();
		Engine.Log = log;
		StoreScene.Register();
		GameScenes.Register();
		Engine.RegisterScene("Empty", () => { });
		ArrayList worlds = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds");
		for (int w = 0; w < worlds.Count; w++)
		{
			for (int l = 0; l < ((Hashtable)worlds[w]).GetElement<ArrayList>("levels").Count; l++)
			{
				DaldeVelLoadSaveManager.Singleton.SetCurrentWorld(w);
				DaldeVelLoadSaveManager.Singleton.SetCurrentLevel(l);
				Application.LoadLevel("Game");
				Engine.Frame();
				LevelManager man = LevelManager.GetInstance();
				TileObject[] tiles = man.tileMap.GetComponentsInChildren<TileObject>();
				Assert.Equal(man.CurrentLevel.tileMap.Count, tiles.Length);
				Assert.Equal(3, man.TotalLevelCandy);
				Assert.Single(tiles, t => t.tileType == TileObject.TileType.EXIT);
				Assert.NotNull(man.PlayerTile);
				// The lose check looks at neighbours without bounds checks: the border must be walls.
				for (int x = 0; x < man.tileMap.Width; x++)
				{
					for (int y = 0; y < man.tileMap.Height; y++)
					{
						if (x == 0 || y == 0 || x == man.tileMap.Width - 1 || y == man.tileMap.Height - 1)
						{
							Assert.StartsWith("WALL", man.tileMap.tileMap[x, y].tileType.ToString());
						}
					}
				}
				Assert.True(man.CurrentLevel.type != CandyMaze.Level.CandyLevelType.TIME_LIMIT || man.CurrentLevel.timeLimit > 0);
			}
		}
		Application.LoadLevel("Empty");
		Engine.Frame();
		Engine.Log = System.Console.Out;
		Assert.DoesNotContain("TileObject", log.ToString());
	}

	[Fact]
	public void AchievementFileGivesOneAchievementOfEachType()
	{
		Engine.Reset();
		AchievementManager manager = new AchievementManager();
		manager.IncreaseProgress(Achievement.Type.COMPLETELEVEL, 1, new Hashtable { { "targetLevel", 0 } });
		manager.IncreaseProgress(Achievement.Type.COMPLETEWORLD, 1, new Hashtable { { "targetWorld", 0 } });
		manager.IncreaseProgress(Achievement.Type.THREESTAR, 1, null);
		manager.IncreaseProgress(Achievement.Type.ITEM, 1, new Hashtable { { "targetItem", "Bomb" } });
		foreach (string type in new[] { "CompleteLevel", "CompleteWorld", "ThreeStar", "Item" })
		{
			Assert.Single(DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("Achievement", type));
			string id = DaldeVelConstantsManager.Singleton.GetElement<string>("Achievement", type + ".0.id");
			Assert.Equal(1, DaldeVelLoadSaveManager.Singleton.GetElement<int>(id + ".currentProgress", true));
			// The achievement bar shows the id localised.
			Assert.NotEqual(id, id.Localize());
		}
	}

	[Fact]
	public void BothLanguagesHaveTheSameKeys()
	{
		Object[] languages = Resources.LoadAll("Localization");
		Assert.Equal(new[] { "English", "Spanish" }, languages.Select(a => a.name));
		Hashtable english = MiniJsonExtensions.hashtableFromJson(((TextAsset)languages[0]).text);
		Hashtable spanish = MiniJsonExtensions.hashtableFromJson(((TextAsset)languages[1]).text);
		Assert.Equal(english.Keys.Cast<string>().OrderBy(k => k), spanish.Keys.Cast<string>().OrderBy(k => k));
		Assert.Contains("Pet Shop Escape", english.Keys.Cast<string>());
	}
}
