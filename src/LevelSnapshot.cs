/*
 * Stores and restores a level state, both for undo and for the game-over search. TakeSnapshot
 * copies each tile map cell into three bytes (type, color and level), with 255 in all three for an
 * empty cell. It also records the player's cell, color and super powers, plus elapsed time,
 * counters and the bomb tutorial flag. LoadSnapshot checks that the grid size matches, then
 * rebuilds only the cells whose stored bytes differ from the live tile, creating new tiles from
 * the manager's prefabs through CreateTile. Finally it puts the player back.
 */
using UnityEngine;

/*
 * Class used as model to save current state of a level
 */
public class LevelSnapshot
{
    //Tile Map , X, Y, type
    public byte[, ,] tileMapSnapshot;

    /// <summary>
    /// Player cell and key color. FindMove starts its search from this cell and matches keys and
    /// locks against this color.
    /// </summary>
    public int positionX;
    public int positionY;
    public TileObject.KeyLockColor color;
    public float timeSpent;

    /// <summary>
    /// bombNumber holds the stored consumable bomb count, which IsOver checks. bombPickedAmount
    /// holds the manager's BombAmount, which is restored on load.
    /// </summary>
    public int bombNumber;
    public int candyPickedAmount;
    public int bombPickedAmount;
    public bool hasSuperPowers;

    public bool bombTutorial;

    //Fuctions related to status save and recovery
    /*
     * This function creates a simple snapshot of the current state of the level
     */
    public static LevelSnapshot TakeSnapshot(TileMap tileMap, LevelManager manager)
    {
        LevelSnapshot snapshot = new LevelSnapshot();

        snapshot.tileMapSnapshot = new byte[tileMap.Width, tileMap.Height, 3];

        // Stays false unless a PlayerTileObject is found among the map cells.
        snapshot.hasSuperPowers = false;

        snapshot.bombNumber = C2FLoadSaveManager.GetConsumableBombAmount();

        snapshot.positionX = manager.PlayerTile.tileX;
        snapshot.positionY = manager.PlayerTile.tileY;
        snapshot.color = manager.PlayerTile.tileColor;

        snapshot.bombTutorial = manager.PlayerTile.GetComponent<PlayerBehaviour>().BombTutorial;

        snapshot.timeSpent = manager.TimeSpent;

        //save map
        for (int i = 0; i < tileMap.Width; i++)
        {
            for (int j = 0; j < tileMap.Height; j++)
            {
                TileObject tile = tileMap.tileMap[i, j];

                // Every cell starts as 255, 255, 255 and keeps these values when empty.
                // LoadSnapshot and FindMove read 255 in the type byte as no tile.
                snapshot.tileMapSnapshot[i, j, 0] = 255;
                snapshot.tileMapSnapshot[i, j, 1] = 255;
                snapshot.tileMapSnapshot[i, j, 2] = 255;

                if (tile != null)
                {
                    byte type = (byte)tile.tileType;
                    byte color = (byte)tile.tileColor;
                    byte level = (byte)tile.level;

                    snapshot.tileMapSnapshot[i, j, 0] = type;
                    snapshot.tileMapSnapshot[i, j, 1] = color;
                    snapshot.tileMapSnapshot[i, j, 2] = level;
                }

                //Try to interpret as player
                PlayerTileObject player = tile as PlayerTileObject;
                if (player != null)
                {
                    snapshot.hasSuperPowers = player.HasSuperPowers;
                }
            }
        }

        snapshot.candyPickedAmount = manager.CandyAmount;
        snapshot.bombPickedAmount = manager.BombAmount;

        return snapshot;
    }

    /*
     * This function loads a snapshot into the current state of the level
     */
    public static void LoadSnapshot(LevelSnapshot snapshot, TileMap tileMap, LevelManager manager)
    {
        // Length counts three bytes per cell, so a 10 by 8 map needs 240 / 3 = 80 cells. A size
        // mismatch only logs an error and restores nothing.
        if (tileMap.Width*tileMap.Height == snapshot.tileMapSnapshot.Length/3)
        {
            manager.CandyAmount = snapshot.candyPickedAmount;
            manager.BombAmount = snapshot.bombPickedAmount;

            //find player
            PlayerTileObject player = Object.FindObjectOfType(typeof(PlayerTileObject)) as PlayerTileObject;

            // Any difference in the stored bomb count adds back exactly one bomb, matching the
            // single bomb UseBomb spends after each snapshot it takes.
            if (snapshot.bombNumber != C2FLoadSaveManager.GetConsumableBombAmount())
            {
                C2FLoadSaveManager.AddConsumableBombAmount(1);
            }

            for (int i = 0; i < tileMap.Width; i++)
            {
                for (int j = 0; j < tileMap.Height; j++)
                {
                    // -1 in all three fields marks an empty stored cell.
                    int type = -1;
                    int color = -1;
                    int level = -1;

                    //Access TileMap[i,j]
                    if (snapshot.tileMapSnapshot[i, j, 0] != 255)
                    {
                        type = snapshot.tileMapSnapshot[i, j, 0];
                        color = snapshot.tileMapSnapshot[i, j, 1];
                        level = snapshot.tileMapSnapshot[i, j, 2];
                    }

                    TileObject tile = tileMap.tileMap[i, j];

                    // A live tile that matches the stored bytes, or an empty cell that was stored
                    // empty, is left alone.
                    bool shouldUpdate = true;
                    if (tile != null)
                    {
                        if ((int)tile.tileType == type
                            && (int)tile.tileColor == color
                            && tile.level == level)
                        {
                            shouldUpdate = false;
                        }
                    }
                    else
                    {
                        if (type == -1) shouldUpdate = false;
                    }

                    // Cells stored as PLAYER are never recreated here. The existing player is
                    // moved after the loop instead.
                    if (shouldUpdate && type != (int) TileObject.TileType.PLAYER)
                    {
                        if (tile != null)
                        {
                            // Destroy removes the game object later in the frame, so the grid slot
                            // is cleared immediately here.
                            Object.Destroy(tile.gameObject);
                            tileMap.tileMap[i, j] = null;
                            tile = null;
                        }
                        //The cell was empty: nothing to create
                        if (type == -1) continue;
                        
                        // Type, color and level are assigned after instantiating, so the new tile
                        // carries the stored values rather than the prefab's.
                        tile = CreateTile((TileObject.TileType) type, manager);
                        tile.transform.parent = tileMap.transform;
                        tile.TileMap = tileMap;
                        tile.tileType = (TileObject.TileType)type;
                        tile.tileColor = (TileObject.KeyLockColor)color;
                        tile.level = level;
                        tile.SetTilePosition(i, j);
                        tileMap.tileMap[i, j] = tile;
                        //A bomb that was lit is lit again
                        if (tile.tileType == TileObject.TileType.ACTIVE_BOMB) ((BombTileObject)tile).Activate();
                    }
                    
                    if (tile != null)
                    {
                        // Every remaining tile, changed or not, has its transform refreshed from
                        // its cell.
                        tile.RefreshTransformPosition();
                    }
                }
            }

            // The player is placed after the grid is rebuilt. Its color, powers, tutorial flag and
            // elapsed time are then restored.
            player.SetTilePosition(snapshot.positionX, snapshot.positionY);

            //1st set to player, 2nd set to correct color
            player.ChangeColor(snapshot.color);
            player.ChangeColor(snapshot.color);

            player.HasSuperPowers = snapshot.hasSuperPowers;
            player.RefreshTransformPosition();

            manager.PlayerTile.GetComponent<PlayerBehaviour>().BombTutorial = snapshot.bombTutorial;

            manager.TimeSpent = snapshot.timeSpent;
        }
        else
        {
            Debug.LogError("Tryin to load inconsistent Snapshot");
        }
    }



    /// <summary>
    /// Maps a tile type to the manager's prefab and returns the TileObject of the new instance.
    /// ACTIVE_BOMB uses the inactive bomb prefab, and LoadSnapshot calls Activate on it afterwards.
    /// </summary>
    private static TileObject CreateTile(TileObject.TileType type, LevelManager manager)
    {
        TileObject tile = null;

        GameObject prefab = null;

        switch (type)
        {
            case TileObject.TileType.CANDY:
                prefab = manager.CandyPrefab;
                break;
            case TileObject.TileType.EXIT:
                prefab = manager.ExitPrefab;
                break;
            case TileObject.TileType.KEY:
                prefab = manager.KeyPrefab;
                break;
            case TileObject.TileType.LOCK:
                prefab = manager.LockPrefab;
                break;
            case TileObject.TileType.PLAYER:
                prefab = manager.PlayerPrefab;
                break;
            case TileObject.TileType.ROCK:
                prefab = manager.RockPrefab;
                break;
            case TileObject.TileType.WALL:
                prefab = manager.WallPrefab;
                break;
            case TileObject.TileType.WALL_2x2_S:
                prefab = manager.Wall2x2Prefab;
                break;
            case TileObject.TileType.WALL_2x2_S_No:
                prefab = manager.Wall2x2NoPrefab;
                break;
            case TileObject.TileType.HOLE:
                prefab = manager.HolePrefab;
                break;
            case TileObject.TileType.ACTIVE_BOMB:
                prefab = manager.InactiveBombPrefab;
                break;
        }

        //Load Object
        tile = ((GameObject)Object.Instantiate(prefab)).GetComponent<TileObject>();

        return tile;
    }
}
