/*
 * Reads maze levels stored as JSON text resources, caches them per world and level, and builds the
 * playable scene from them. GetLevelInfo checks a cache and otherwise calls LoadLevelInfo, which
 * resolves a resource path, parses the JSON into a Hashtable and turns each tile entry into an
 * immutable CandyTileInfo through the MiniJSONHelper extensions. LoadLevel then runs GetSquares to
 * group adjacent wall tiles into 2x2 blocks and two-cell lines that share no cells. It
 * instantiates a prefab for every tile, either starts a tutorial pause or starts play, and places
 * ornament prefabs over the grouped walls. SaveOldStyleLevel works in the other direction in the
 * editor, turning tiles placed under a TileMap into the same key layout the loader reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using DaldeVel.Manager;
using UnityEngine;
using MOBA.JSONParser;
using Util;

namespace CandyMaze.Level
{
	/// <summary>
	/// Typed readers over parsed JSON hashtables. Numeric values must be boxed doubles for the
	/// (double) unbox to succeed, and the further cast to int truncates toward zero, so 2.9 reads
	/// as 2.
	/// </summary>
	internal static class MiniJSONHelper
	{
		/// <summary>
		/// A missing key gives null from the Hashtable indexer and the unbox then throws, so use
		/// this only for required fields.
		/// </summary>
		public static int GetInt(this Hashtable table, string key)
		{
			return (int)((double)table[key]);
		}

		/// <summary>
		/// Only a missing key selects the default; a value that is present but of the wrong type
		/// still throws.
		/// </summary>
		public static int GetIntOrDefault(this Hashtable table, string key, int def)
		{
			return (!table.ContainsKey(key)) ? def : ((int)((double)table[key]));
		}

		public static float GetFloat(this Hashtable table, string key)
		{
			return (float)((double)table[key]);
		}

		public static float GetFloatOrDefault(this Hashtable table, string key, float def)
		{
			return (!table.ContainsKey(key)) ? def : ((float)((double)table[key]));
		}

		public static T GetEnum<T>(this Hashtable table, string key)
		{
			return Enums.ParseEnum<T>((string)table[key]);
		}

		public static T GetEnumOrDefault<T>(this Hashtable table, string key, T def)
		{
			return (!table.ContainsKey(key)) ? def : Enums.ParseEnum<T>((string)table[key]);
		}
	}

	/// <summary>
	/// Immutable description of one tile as read from a level file. x and y index the level grid
	/// and must lie inside width and height, because GetSquares indexes an array with them.
	/// </summary>
	public class CandyTileInfo
	{
		public readonly TileObject.TileType type;

		public readonly int x;

		public readonly int y;

		public readonly int level;

		public readonly float velocity;

		public readonly TileObject.KeyLockColor color;

		internal CandyTileInfo(TileObject.TileType type, int x, int y, int level, float velocity, TileObject.KeyLockColor color)
		{
			this.type = type;
			this.x = x;
			this.y = y;
			this.level = level;
			this.velocity = velocity;
			this.color = color;
		}
	}

	/// <summary>
	/// Immutable parsed level. tutorial is -1 and timeLimit is 0 when the file omits them.
	/// </summary>
	public class CandyLevelInfo
	{
		public readonly CandyLevelType type;

		public readonly int width;

		public readonly int height;

		public readonly int tutorial;

		public readonly float timeLimit;

		public readonly ReadOnlyCollection<CandyTileInfo> tileMap;

		internal CandyLevelInfo(CandyLevelType type, int width, int height, IEnumerable<CandyTileInfo> tileMap, int tutorial, float timeLimit)
		{
			this.type = type;
			this.width = width;
			this.height = height;
			// ToList forces the lazy query built in LoadLevelInfo, so every LoadTileInfo call, and
			// any exception from a bad tile, happens here during construction.
			this.tileMap = tileMap.ToList().AsReadOnly();
			this.tutorial = tutorial;
			this.timeLimit = timeLimit;
		}
	}

	public class LevelLoader
	{
		private static LevelLoader _instance;

		/// <summary>
		/// Keyed by "world.level"; for example, world 1 level 12 gives "1.12".
		/// </summary>
		private Dictionary<string, CandyLevelInfo> levelCache = new Dictionary<string, CandyLevelInfo>();

		private static readonly Encoding utf8 = new UTF8Encoding(false);

		/// <summary>
		/// The constructor stores itself in _instance, so the first access creates the loader and
		/// later accesses reuse it together with its cache.
		/// </summary>
		public static LevelLoader Instance
		{
			get
			{
				return (LevelLoader._instance != null) ? LevelLoader._instance : new LevelLoader();
			}
		}

		private LevelLoader()
		{
			LevelLoader._instance = this;
		}

		/// <summary>
		/// A null result from a file with the wrong version is cached as well, so later calls
		/// return null without reloading until ClearLevelInfo removes the entry.
		/// </summary>
		public CandyLevelInfo GetLevelInfo(int worldId, int levelId)
		{
			string key = worldId + "." + levelId;
			if (this.levelCache.ContainsKey(key))
			{
				return this.levelCache[key];
			}
			CandyLevelInfo candyLevelInfo = this.LoadLevelInfo(worldId, levelId);
			this.levelCache[key] = candyLevelInfo;
			return candyLevelInfo;
		}

		/// <summary>
		/// After removal, the next GetLevelInfo call reloads and reparses the file. Removing a key
		/// that is absent does nothing.
		/// </summary>
		public void ClearLevelInfo(int worldId, int levelId)
		{
			this.levelCache.Remove(worldId + "." + levelId);
		}

		private string GetLevelPath(int worldId, int levelId)
		{
			// Default resource path, for example "Levels/candyLevel.2.5". A mapping from the
			// constants manager replaces it, and any exception from that lookup leaves the default
			// in place.
			string result = "Levels/candyLevel." + worldId + "." + levelId;
			try
			{
				result = DaldeVelConstantsManager.Singleton.GetElement<string>("levelPathMappings", string.Format("{0}.{1}", worldId, levelId));
			}
			catch (Exception)
			{
			}
			return result;
		}

		private CandyLevelInfo LoadLevelInfo(int worldId, int levelId)
		{
			string levelPath = this.GetLevelPath(worldId, levelId);
			// Resources.Load returns null for a missing resource, and reading text then throws.
			TextAsset textAsset = Resources.Load(levelPath, typeof(TextAsset)) as TextAsset;
			Hashtable table = MiniJsonExtensions.hashtableFromJson(textAsset.text);
			// Only version exactly 1 is accepted. Any other version is logged and yields null,
			// which LoadLevel reports as a failed load.
			if (table.GetFloat("version") != 1f)
			{
				Debug.LogError("Tried to load a level file with the wrong version.");
				return null;
			}
			CandyLevelType type = table.GetEnumOrDefault<CandyLevelType>("type", CandyLevelType.NORMAL);
			int width = table.GetInt("width");
			int height = table.GetInt("height");
			int level = 3;
			if (table.Contains("level"))
			{
				level = table.GetInt("level");
			}
			int tutorial = table.GetIntOrDefault("tutorial", -1);
			float timeLimit = table.GetFloatOrDefault("timeLimit", 0f);
			// Deferred query: tiles are parsed only when CandyLevelInfo copies them into a list.
			// tileMap is required, and each of its elements must be a JSON object.
			IEnumerable<CandyTileInfo> tiles = from obj in ((ArrayList)table["tileMap"]).Cast<Hashtable>()
			select this.LoadTileInfo(obj);
			return new CandyLevelInfo(type, width, height, tiles, tutorial, timeLimit);
		}

		private CandyTileInfo LoadTileInfo(Hashtable tileInfo)
		{
			// type, x, y and velocity are required and throw when missing; color falls back to
			// NONE.
			TileObject.TileType type = tileInfo.GetEnum<TileObject.TileType>("type");
			int x = tileInfo.GetInt("x");
			int y = tileInfo.GetInt("y");
			int level = 3;
			if (tileInfo.Contains("level"))
			{
				level = tileInfo.GetElement<int>("level");
			}
			float velocity = tileInfo.GetFloat("velocity");
			TileObject.KeyLockColor color = tileInfo.GetEnumOrDefault<TileObject.KeyLockColor>("color", TileObject.KeyLockColor.NONE);
			return new CandyTileInfo(type, x, y, level, velocity, color);
		}

		/// <summary>
		/// Groups wall tiles into decorative pieces, returned under the keys square, horizontal and
		/// vertical as lists of anchor cells. A square anchored at (i,j) covers i..i+1 by j..j+1, a
		/// horizontal covers (i,j) and (i+1,j), and a vertical covers (i,j) and (i,j+1).
		/// </summary>
		private Hashtable GetSquares(CandyLevelInfo info)
		{
			CandyTileInfo[,] grid = new CandyTileInfo[info.width, info.height];
			Hashtable hashtable = new Hashtable();
			List<Vector2> list = new List<Vector2>();
			hashtable.Add("square", list);
			list = new List<Vector2>();
			hashtable.Add("horizontal", list);
			list = new List<Vector2>();
			hashtable.Add("vertical", list);
			foreach (CandyTileInfo tile in info.tileMap)
			{
				// A tile outside width by height throws IndexOutOfRangeException here. When two
				// tiles share a cell, the later one in the list wins, and cells without a tile
				// stay null.
				grid[tile.x, tile.y] = tile;
			}
			for (int i = 0; i < grid.GetLength(0); i++)
			{
				for (int j = 0; j < grid.GetLength(1); j++)
				{
					// The bounds tests come first so that && short-circuits before any
					// out-of-range index. Every candidate is collected here, including overlapping
					// ones, and the passes below filter them.
					if (i + 1 < grid.GetLength(0) && j + 1 < grid.GetLength(1) && grid[i + 1, j] != null && grid[i, j + 1] != null && grid[i, j] != null && grid[i + 1, j + 1] != null && grid[i, j].type == TileObject.TileType.WALL && grid[i + 1, j].type == TileObject.TileType.WALL && grid[i, j + 1].type == TileObject.TileType.WALL && grid[i + 1, j + 1].type == TileObject.TileType.WALL)
					{
						((List<Vector2>)hashtable["square"]).Add(new Vector2(i, j));
					}
					if (i + 1 < grid.GetLength(0) && grid[i + 1, j] != null && grid[i, j] != null && grid[i, j].type == TileObject.TileType.WALL && grid[i + 1, j].type == TileObject.TileType.WALL)
					{
						((List<Vector2>)hashtable["horizontal"]).Add(new Vector2(i, j));
					}
					if (j + 1 < grid.GetLength(1) && grid[i, j + 1] != null && grid[i, j] != null && grid[i, j].type == TileObject.TileType.WALL && grid[i, j + 1].type == TileObject.TileType.WALL)
					{
						((List<Vector2>)hashtable["vertical"]).Add(new Vector2(i, j));
					}
				}
			}
			// Greedy pass in scan order, x outer and y inner: a square is kept only if none of its
			// four cells belongs to an already kept square. Example: walls filling x 0..2, y 0..1
			// give candidates (0,0) and (1,0). (0,0) is kept, and (1,0) is dropped because its
			// cell (1,0) belongs to the kept square (0,0).
			list = new List<Vector2>();
			foreach (Vector2 square in (List<Vector2>)hashtable["square"])
			{
				bool collides = false;
				foreach (Vector2 accepted in list)
				{
					collides = (collides || this.collideSquare(square, accepted) || this.collideSquare(square + new Vector2(1f, 0f), accepted) || this.collideSquare(square + new Vector2(0f, 1f), accepted) || this.collideSquare(square + new Vector2(1f, 1f), accepted));
				}
				if (!collides)
				{
					list.Add(square);
				}
			}
			// The filtered squares must be stored before the line passes, which test only against
			// kept squares. Testing against all candidates would also drop lines next to rejected
			// squares.
			hashtable["square"] = list;
			// A horizontal is kept only if neither of its cells lies in a kept square or in an
			// already kept horizontal.
			list = new List<Vector2>();
			foreach (Vector2 horizontal in (List<Vector2>)hashtable["horizontal"])
			{
				bool collides = false;
				foreach (Vector2 square in (List<Vector2>)hashtable["square"])
				{
					collides = (collides || this.collideSquare(horizontal, square) || this.collideSquare(horizontal + new Vector2(1f, 0f), square));
				}
				foreach (Vector2 accepted in list)
				{
					collides = (collides || this.collideHorizontal(horizontal, accepted) || this.collideHorizontal(horizontal + new Vector2(1f, 0f), accepted));
				}
				if (!collides)
				{
					list.Add(horizontal);
				}
			}
			hashtable["horizontal"] = list;
			// Verticals rank last: one is kept only if neither cell lies in any kept square,
			// horizontal or vertical. As a result, no two kept pieces share a cell.
			list = new List<Vector2>();
			foreach (Vector2 vertical in (List<Vector2>)hashtable["vertical"])
			{
				bool collides = false;
				foreach (Vector2 square in (List<Vector2>)hashtable["square"])
				{
					collides = (collides || this.collideSquare(vertical, square) || this.collideSquare(vertical + new Vector2(0f, 1f), square));
				}
				foreach (Vector2 horizontal in (List<Vector2>)hashtable["horizontal"])
				{
					collides = (collides || this.collideHorizontal(vertical, horizontal) || this.collideHorizontal(vertical + new Vector2(0f, 1f), horizontal));
				}
				foreach (Vector2 accepted in list)
				{
					collides = (collides || this.collideVertical(vertical, accepted) || this.collideVertical(vertical + new Vector2(0f, 1f), accepted));
				}
				if (!collides)
				{
					list.Add(vertical);
				}
			}
			hashtable["vertical"] = list;
			return hashtable;
		}

		/// <summary>
		/// True when point is either cell of the vertical pair anchored at Vline.
		/// </summary>
		private bool collideVertical(Vector2 point, Vector2 Vline)
		{
			return point == Vline || point == Vline + new Vector2(0f, 1f);
		}

		/// <summary>
		/// True when point is either cell of the horizontal pair anchored at Hline.
		/// </summary>
		private bool collideHorizontal(Vector2 point, Vector2 Hline)
		{
			return point == Hline || point == Hline + new Vector2(1f, 0f);
		}

		private bool collideSquare(Vector2 point, Vector2 square)
		{
			return point == square || point == square + new Vector2(1f, 0f) || point == square + new Vector2(0f, 1f) || point == square + new Vector2(1f, 1f);
		}

		/// <summary>
		/// True when point is any of the four cells of any square in list; false for an empty list.
		/// </summary>
		private bool collideSquares(Vector2 point, List<Vector2> list)
		{
			bool collides = false;
			foreach (Vector2 square in list)
			{
				collides = (collides || this.collideSquare(point, square));
			}
			return collides;
		}

		/// <summary>
		/// True only when point is the anchor cell of some square, unlike collideSquares, which
		/// matches all four cells.
		/// </summary>
		private bool isPivotSquare(Vector2 point, List<Vector2> list)
		{
			bool isPivot = false;
			foreach (Vector2 square in list)
			{
				isPivot = (isPivot || point == square);
			}
			return isPivot;
		}

		public CandyLevelInfo LoadLevel(LevelManager man, TileMap map, int worldId, int levelId)
		{
			CandyLevelInfo levelInfo = this.GetLevelInfo(worldId, levelId);
			if (levelInfo == null)
			{
				Debug.Log(string.Format("Couldn't load level {0}.{1}.", worldId, levelId));
				return null;
			}
			// Squares are grouped before tiles are created, because the wall prefab choice below
			// depends on the kept squares.
			Hashtable squares = this.GetSquares(levelInfo);
			map.Width = levelInfo.width;
			map.Height = levelInfo.height;
			// Shifts the map left by half its width, using integer division (width 7 gives 3), and
			// down by its height. The shift is relative to the map's current local position.
			map.transform.localPosition -= new Vector3(map.Width / 2, map.Height);
			foreach (CandyTileInfo tile in levelInfo.tileMap)
			{
				TileObject tileObject = null;
				if (tile.type == TileObject.TileType.WALL)
				{
					// A wall at a kept square's anchor gets the 2x2 prefab, the other three cells
					// of that square get the No variant, and all other walls get the single-tile
					// prefab. Horizontal and vertical pieces do not change tile prefabs.
					if (this.isPivotSquare(new Vector2(tile.x, tile.y), (List<Vector2>)squares["square"]))
					{
						tileObject = this.InstantiateTile(man, map, TileObject.TileType.WALL_2x2_S);
					}
					else if (this.collideSquares(new Vector2(tile.x, tile.y), (List<Vector2>)squares["square"]))
					{
						tileObject = this.InstantiateTile(man, map, TileObject.TileType.WALL_2x2_S_No);
					}
					else
					{
						tileObject = this.InstantiateTile(man, map, tile.type);
					}
				}
				else
				{
					tileObject = this.InstantiateTile(man, map, tile.type);
				}
				// InstantiateTile returns null for types without a prefab, and those tiles are
				// skipped.
				if (tileObject != null)
				{
					tileObject.level = tile.level;
					tileObject.SetTilePosition(tile.x, tile.y);
					tileObject.moveVelocity = tile.velocity;
					tileObject.tileColor = tile.color;
				}
			}
			// Only tutorial values 6, 7, 8 and 10 open the panel named "Tutorial N" under the
			// GameUI object and pause the level. For any other value, including the default -1,
			// play starts at once.
			if (levelInfo.tutorial == 6 || levelInfo.tutorial == 7 || levelInfo.tutorial == 8 || levelInfo.tutorial == 10)
			{
				Transform transform = GameObject.FindGameObjectWithTag("GameUI").transform.Find("Camera/Anchor/Panel/Tutorial " + levelInfo.tutorial);
				if (transform != null)
				{
					transform.gameObject.SetActiveRecursively(true);
					// ResumeGame is false only for TIME_LIMIT levels.
					transform.GetComponentInChildren<TutorialButtonBehaviour>().ResumeGame = (levelInfo.type != CandyLevelType.TIME_LIMIT);
				}
				LevelManager.GetInstance().OnPauseStatus = true;
			}
			else
			{
				man.IsPlaying = true;
			}
			// One generator is shared by all ornament calls so that successive picks differ.
			// Hashtable key order is unspecified, so the order in which the three kinds are placed
			// is not fixed.
			System.Random rnd = new System.Random();
			foreach (string kind in squares.Keys)
			{
				List<Vector2> list = (List<Vector2>)squares[kind];
				foreach (Vector2 position in list)
				{
					this.instantiateOrnament(man, map, new Vector3(position.x, position.y, 0f), kind, rnd);
				}
			}
			return levelInfo;
		}

		private void instantiateOrnament(LevelManager man, TileMap map, Vector3 position, string kind, System.Random rnd)
		{
			Hashtable hashtable = new Hashtable();
			// Ornament sets come from LevelManager: set 1 when the current world is 0, and set 2
			// for any other world.
			if (DaldeVelLoadSaveManager.Singleton.GetCurrentWorld() == 0)
			{
				hashtable.Add("square", man.square1);
				hashtable.Add("horizontal", man.horizontal1);
				hashtable.Add("vertical", man.vertical1);
			}
			else
			{
				hashtable.Add("square", man.square2);
				hashtable.Add("horizontal", man.horizontal2);
				hashtable.Add("vertical", man.vertical2);
			}
			if (hashtable.Contains(kind) && ((GameObject[])hashtable[kind]).Length > 0)
			{
				GameObject gameObject = null;
				GameObject[] ornaments = (GameObject[])hashtable[kind];
				// The index is always drawn first. Squares always place the chosen ornament, while
				// lines place it only when Next(100) falls in 0..49, about half the time.
				int index = rnd.Next(ornaments.Length);
				if (kind.Equals("square"))
				{
					gameObject = ornaments[index];
				}
				else if (rnd.Next(100) < 50)
				{
					gameObject = ornaments[index];
				}
				if (gameObject != null)
				{
					// Depth is set on the source object before cloning, so the clone carries depth
					// 50. The source must have a first child with a UISprite.
					gameObject.transform.GetChild(0).GetComponent<UISprite>().depth = 50;
					gameObject = (UnityEngine.Object.Instantiate(gameObject) as GameObject);
					gameObject.transform.parent = map.transform;
					// The ornament sits at the anchor cell in the map's local coordinates, with z
					// 0.
					gameObject.transform.localPosition = position;
				}
			}
		}

		/// <summary>
		/// Maps a tile type to its LevelManager prefab, clones it under the map and gives the clone
		/// a reference to the map. Types not listed return null.
		/// </summary>
		private TileObject InstantiateTile(LevelManager man, TileMap map, TileObject.TileType type)
		{
			GameObject gameObject;
			switch (type)
			{
			case TileObject.TileType.WALL:
				gameObject = man.WallPrefab;
				break;
			case TileObject.TileType.WALL_2x2_S:
				gameObject = man.Wall2x2Prefab;
				break;
			case TileObject.TileType.WALL_2x2_S_No:
				gameObject = man.Wall2x2NoPrefab;
				break;
			case TileObject.TileType.PLAYER:
				gameObject = man.PlayerPrefab;
				break;
			case TileObject.TileType.CANDY:
				gameObject = man.CandyPrefab;
				break;
			case TileObject.TileType.EXIT:
				gameObject = man.ExitPrefab;
				break;
			case TileObject.TileType.LOCK:
				gameObject = man.LockPrefab;
				break;
			case TileObject.TileType.KEY:
				gameObject = man.KeyPrefab;
				break;
			case TileObject.TileType.HOLE:
				gameObject = man.HolePrefab;
				break;
			default:
				return null;
			}
			gameObject = (UnityEngine.Object.Instantiate(gameObject) as GameObject);
			gameObject.transform.parent = map.transform;
			TileObject component = gameObject.GetComponent<TileObject>();
			component.TileMap = map;
			return component;
		}

		public void SaveOldStyleLevel(int worldId, int levelId, bool isTimeAttack = false, float levelTime = 0f)
		{
			// Runs only in the editor and uses the first TileMap found in the scene.
			if (Application.isEditor)
			{
				LevelManager levelManager = UnityEngine.Object.FindSceneObjectsOfType(typeof(LevelManager))[0] as LevelManager;
				TileMap tileMap = UnityEngine.Object.FindSceneObjectsOfType(typeof(TileMap))[0] as TileMap;
				int tutorial = -1;
				TileObject[] tiles = tileMap.GetComponentsInChildren<TileObject>();
				// Bounding box of the tile positions, truncated to ints. Width and height are max
				// - min + 1; for example, x from 2 to 8 gives 7.
				int minX = int.MaxValue;
				int minY = int.MaxValue;
				int maxX = 0;
				int maxY = 0;
				foreach (TileObject tileObject in tiles)
				{
					int x = (int)tileObject.transform.localPosition.x;
					int y = (int)tileObject.transform.localPosition.y;
					minX = Mathf.Min(minX, x);
					minY = Mathf.Min(minY, y);
					maxX = Mathf.Max(maxX, x);
					maxY = Mathf.Max(maxY, y);
				}
				Hashtable hashtable = new Hashtable();
				// Uses the same keys, version and enum names that LoadLevelInfo and LoadTileInfo
				// read back.
				hashtable.Add("version", 1);
				hashtable.Add("type", isTimeAttack ? CandyLevelType.TIME_LIMIT.ToString() : CandyLevelType.NORMAL.ToString());
				hashtable.Add("width", maxX - minX + 1);
				hashtable.Add("height", maxY - minY + 1);
				ArrayList arrayList = new ArrayList();
				hashtable.Add("tileMap", arrayList);
				if (tutorial != -1)
				{
					hashtable.Add("tutorial", tutorial);
				}
				// timeLimit is written only for time attack levels; the loader falls back to 0
				// without it.
				if (isTimeAttack)
				{
					hashtable.Add("timeLimit", levelTime);
				}
				foreach (TileObject tileObject in tiles)
				{
					Hashtable tileTable = new Hashtable();
					tileTable.Add("type", tileObject.tileType.ToString());
					// Coordinates are shifted by the minimum so they start at 0, matching the grid
					// indexing in GetSquares.
					tileTable.Add("x", (int)tileObject.transform.localPosition.x - minX);
					tileTable.Add("y", (int)tileObject.transform.localPosition.y - minY);
					tileTable.Add("velocity", tileObject.moveVelocity);
					// color is written only when it is not NONE, which is the value the loader
					// falls back to.
					if (tileObject.tileColor != TileObject.KeyLockColor.NONE)
					{
						tileTable.Add("color", tileObject.tileColor.ToString());
					}
					arrayList.Add(tileTable);
				}
			}
		}
	}
}
