/*
 * Runs one level scene. On Awake it becomes the single LevelManager instance, sets the bomb and
 * time machine counts from saved progress, loads the selected world and level into the tile map
 * and finds the player tile. Each frame while playing, it advances the timer and builds a level
 * snapshot so the nested GameOver search can check whether the player has any move left; if not,
 * it shows a lose alert and then the lose scene. Snapshots taken before risky actions form an undo
 * stack that LoadSnapshot pops. Reaching the exit scores the run, saves stars, gold and unlocks,
 * and loads the win scene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CandyMaze.Level;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    //TileObject Prefabs
    public GameObject WallPrefab;
    public GameObject Wall2x2Prefab;
    public GameObject Wall2x2NoPrefab;
    public GameObject KeyPrefab;
    public GameObject LockPrefab;
    public GameObject RockPrefab;
    public GameObject PlayerPrefab;
    public GameObject CandyPrefab;
    public GameObject ExitPrefab;
    public GameObject InactiveBombPrefab;
    public GameObject SuperPotionPrefab;
    public GameObject HolePrefab;
    //Footprints Prefabs
    public GameObject upFootprintPrefab;
    public GameObject downFootprintPrefab;
    public GameObject leftFootprintPrefab;
    public GameObject rightFootprintPrefab;
    //Light Prefabs
    public GameObject[] square1;
    public GameObject[] horizontal1;
    public GameObject[] vertical1;
    public GameObject[] square2;
    public GameObject[] horizontal2;
    public GameObject[] vertical2;
    public GameObject gameOverPopup;
    /// <summary>
    /// Set once the lose sequence starts. Update XORs it with the game-over result, so a position
    /// that stays lost on later frames does not start the alert again.
    /// </summary>
    public bool gameovershowed;
    public TileMap tileMap;

    //Level Statistics
    [HideInInspector]
    public LevelCompleteInfo levelCompleteInfo;

    /// <summary>
    /// The single live manager, set in Awake and cleared in OnDestroy. GameOver.IsOver reads the
    /// unlimited flags and the time machine count through it.
    /// </summary>
    protected static LevelManager s_Instance;

    /// <summary>
    /// Remaining undo uses. -1 means unlimited (an owned time machine or UnlimitedTimeMachine), 0
    /// means none, and a positive value counts down in LoadSnapshot.
    /// </summary>
    protected int timeMachineUsesAvailable;

    /// <summary>
    /// Undo stack: TakeSnapshot appends to the end, and LoadSnapshot restores and then removes the
    /// last entry.
    /// </summary>
    protected LinkedList<LevelSnapshot> levelSnapshots;

    /// <summary>
    /// Set by UsePotion and never cleared, so LoadSnapshot grants super powers again after
    /// restoring an older state.
    /// </summary>
    protected bool usedConsumablePotion;

    public bool UnlimitedPotions {get;set;}
    public bool UnlimitedBombs {get;set;}
    public bool UnlimitedTimeMachine {get;set;}

    public int CandyAmount{get;set;}
    public int BombAmount{get;set;}
    public bool OnPauseStatus{get;set;}

    public float TimeSpent {get;set;}

    public int TotalLevelCandy {
        get {
            return tileMap.GetTotalCandyAmount();
        }
    }

    public bool IsPlaying {get;set;}
    public CandyLevelInfo CurrentLevel {get; private set;}
    private PlayerTileObject playerTile;
    public PlayerTileObject PlayerTile {
        get {return playerTile;} set { playerTile = value; }
    }

    void Awake()
    {
        // Restarts recording through the EveryplayBH singleton when the level starts; OnDestroy
        // stops it.
        GALBENO.EveryplayBH.Singleton.stopRecord();
        GALBENO.EveryplayBH.Singleton.startRecord();
        gameovershowed = false;

        // A second manager logs an error and skips all the setup below, which leaves the first
        // instance in place.
        if (s_Instance != null) {
            Debug.LogError("LevelManager already in game");
            return;
        }

        s_Instance = this;

        levelSnapshots = new LinkedList<LevelSnapshot>();

        BombAmount = CandyAmount = 0;
        TimeSpent = 0;
        IsPlaying = true;

        // Bomb bags add up: the first bag gives 1, the second gives 3, and both give 4. The
        // unlimited flag then overrides this with 99.
        if (C2FLoadSaveManager.HasBombBag1()) BombAmount++;
        if (C2FLoadSaveManager.HasBombBag2()) BombAmount += 3;
        if (UnlimitedBombs) BombAmount = 99;
        // With no time machine and no stored upgrade value, the count keeps its default of 0.
        if (C2FLoadSaveManager.HasTimeMachine() || UnlimitedTimeMachine) timeMachineUsesAvailable = -1;
        else
        {
            String upgradable_time_machine = "powerup.upgradable.timemachine";

            if (DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.Contains(upgradable_time_machine, true))
            {
                timeMachineUsesAvailable = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetElement<int>(upgradable_time_machine, true);
            }
        }

        int currentWorld = GameManager.GetInstance().GetSelectedWorld();
        int currentLevel = GameManager.GetInstance().GetSelectedLevel();

        OnPauseStatus = false;

        // The player lookup and PrepareTiles run after this call, so they work on the loaded
        // level.
        CurrentLevel = LevelLoader.Instance.LoadLevel(this, tileMap, currentWorld, currentLevel);

        PlayerTile = UnityEngine.Object.FindObjectOfType(typeof(PlayerTileObject)) as PlayerTileObject;

        //Call tilemap precalculations
        tileMap.PrepareTiles();
    }

    void Update()
    {

        if (IsPlaying) {
            //Update Time spent on level
            if (!OnPauseStatus) {
                // The timer advances only while playing and not paused. EnterExit clears
                // IsPlaying, which also stops the game-over check.
                TimeSpent += Time.deltaTime;
            }

            //Check Game Over
            //Get snapshot and send it to static fuction
            if (GameOver.IsOver(LevelSnapshot.TakeSnapshot(tileMap, this)) ^ gameovershowed)
            {
                // The lose alert is found under the object tagged GameUI. It is shown and animated
                // during the six-second wait in showGameOverFunction, before the lose scene loads.
                Transform looseAlert = GameObject.FindGameObjectWithTag("GameUI").transform.Find("Camera/Anchor/Panel/LooseAlert");
                looseAlert.gameObject.SetActive(true);
                looseAlert.animation.Play();
                StartCoroutine(showGameOverFunction());
                gameovershowed = true;
            }

        }
    }

    IEnumerator showGameOverFunction()
    {
        // Waits six seconds of scaled game time, then records the lost life and loads the lose
        // scene.
        yield return new WaitForSeconds(6);
        ShowLose();
    }

    /// <summary>
    /// Returns the live list itself, so callers see and can change the undo stack.
    /// </summary>
    public LinkedList<LevelSnapshot> GetLinkedList()
    {
        return levelSnapshots;
    }

    public static LevelManager GetInstance()
    {
        return s_Instance;
    }

    public void TakeSnapshot()
    {
        // Records the current board, player and counters as the newest undo entry.
        levelSnapshots.AddLast(LevelSnapshot.TakeSnapshot(tileMap, this));
    }

    /// <summary>
    /// -1 means unlimited, and IsOver treats it like any other nonzero count as a way out.
    /// </summary>
    public int GetTimeMachineUsesAvailable()
    {
        return timeMachineUsesAvailable;
    }

    public bool LoadSnapshot()
    {
        bool success = false;
        // With no snapshot, nothing changes and false is returned.
        if (levelSnapshots.Count > 0)
        {
            // Only a positive count is decremented. With -1 or 0, the state is restored and the
            // count stays unchanged.
            if (timeMachineUsesAvailable > 0)
            {
                timeMachineUsesAvailable--;
                Hashtable param = new Hashtable();
                param.Add("targetItem", "TimeMachine");
                AchievementManager.Singleton.IncreaseProgress(Achievement.Type.ITEM, 1, param);
            }
            PlayerBehaviour playerBehaviour = FindObjectOfType(typeof(PlayerBehaviour)) as PlayerBehaviour;
            // The queued movement path is cleared before restoring, so moves queued on the
            // discarded state are not carried onto the restored board.
            playerBehaviour.ClearMovementPath();
            success = true;
            // Restores the newest entry first and then removes it, so repeated calls step back one
            // snapshot at a time.
            LevelSnapshot.LoadSnapshot(levelSnapshots.Last.Value, tileMap, this);
            levelSnapshots.RemoveLast();
            // The restore sets HasSuperPowers from the snapshot. Once a potion has been used, the
            // powers are granted again here.
            if (usedConsumablePotion)
            {
                playerBehaviour.GetComponent<PlayerTileObject>().GainSuperPowers();
            }
        }
        return success;
    }

    public bool IsSnapshotAvailable()
    {
        return levelSnapshots.Count > 0;
    }

    public void UseBomb()
    {
        //Need to save snapshot to know where bomb was used
        TakeSnapshot();

        // Both branches spend a stored consumable bomb. Only the first one also lowers BombAmount
        // and counts the item achievement.
        if (BombAmount >= 0)
        {
            BombAmount--;
            C2FLoadSaveManager.SpendConsumableBomb();
            Hashtable param = new Hashtable();
            param.Add("targetItem", "Bomb");
            AchievementManager.Singleton.IncreaseProgress(Achievement.Type.ITEM, 1, param);
        }
        else
        {
            C2FLoadSaveManager.SpendConsumableBomb();
        }
    }

    /// <summary>
    /// Each pass lowers the hole's level by one. GameOver's search treats a hole as walkable only
    /// while its level is above 0.
    /// </summary>
    public void PassHole(TileObject tile) {
        if (tile.tileType == TileObject.TileType.HOLE) {
            tile.level--;
        }
    }

    public void PickupCandy(TileObject candy)
    {
        // Tiles of any type other than candy leave the count unchanged.
        if (candy.tileType == TileObject.TileType.CANDY)
        {
            CandyAmount++;
            CandyAmount %= 4;
        }
    }

    //Inactive bomb in level
    public void PickupBomb(TileObject inactiveBomb)
    {
        // Only tiles typed INACTIVE_BOMB add a bomb; other tile types are ignored.
        if (inactiveBomb.tileType == TileObject.TileType.INACTIVE_BOMB)
        {
            BombAmount++;
        }
    }

    public void EnterExit()
    {
        // The IsPlaying guard makes the exit handling run once. Clearing it also stops the timer
        // and the game-over checks in Update.
        if (IsPlaying) {
            IsPlaying = false;

            Hashtable param = new Hashtable();

            // World and level are read from DaldeVelLoadSaveManager here, while Awake loaded the
            // level from GameManager's selection.
            int selectedWorld = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
            int selectedLevel = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();

            levelCompleteInfo = new LevelCompleteInfo();
            levelCompleteInfo.candyPicked = CandyAmount;
            levelCompleteInfo.totalCandy = TotalLevelCandy;
            levelCompleteInfo.timeSpent = (int)TimeSpent;
            // Candy score is 1000 per candy. Time score falls linearly from 1500 at 0 seconds to 0
            // at 180 seconds and stays at 0 after that; for example, 60 seconds gives (120 * 1500)
            // / 180 = 1000.
            levelCompleteInfo.candyScore = CandyAmount*1000;
            levelCompleteInfo.timeScore = (int)(Mathf.Max((180 - TimeSpent) * 1500, 0) / 180);

            // Integer division happens before flooring: 2 of 3 candies gives 6 / 3 = 2 stars, and
            // 2 of 4 gives 6 / 4 = 1.
            levelCompleteInfo.starsAmount = Mathf.FloorToInt(3*CandyAmount / TotalLevelCandy);

            // Compared with the stored best before it is updated below, so the three-star
            // achievement counts only on the first three-star finish.
            if (levelCompleteInfo.starsAmount == 3 && DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetStarsLevel(selectedWorld, selectedLevel) < 3)
            {
                AchievementManager.Singleton.IncreaseProgress(Achievement.Type.THREESTAR, 1, null);
            }

            levelCompleteInfo.totalScore = levelCompleteInfo.candyScore + levelCompleteInfo.timeScore;

            // Pays the constant starReward.i for each star above the stored best, up to
            // CandyAmount. For example, a best of 1 and 3 candies pays starReward.2 and
            // starReward.3. This must run before SetCurrentStarsLevel raises the best.
            for (int i = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetStarsLevel(selectedWorld,selectedLevel) + 1; i <= CandyAmount; i++)
            {
                int starReward = DaldeVel.Manager.DaldeVelConstantsManager.Singleton.GetElement<int>("constants", string.Format("starReward.{0}", i));
                DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetGold(DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetGold() + starReward);
            }

            // Stores the result as temp elements: candy here, then currentStars, WorldUnlocked and
            // LevelUnlocked below.
            DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetTempElement<int>("candy", levelCompleteInfo.candyPicked);

            param.Clear();
            param.Add("targetLevel", selectedLevel);
            AchievementManager.Singleton.IncreaseProgress(Achievement.Type.COMPLETELEVEL, 1, param);
            // A next world that differs from the current one counts as finishing this world and
            // adds world-completion progress.
            if (DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetNextWorld() != selectedWorld)
            {
                param.Clear();
                param.Add("targetWorld", selectedWorld);
                AchievementManager.Singleton.IncreaseProgress(Achievement.Type.COMPLETEWORLD, 1, param);
            }

            DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetTempElement<float>("currentStars", CandyAmount);
            if (CandyAmount > DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetStarsLevel(selectedWorld, selectedLevel))
            {
                DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetCurrentStarsLevel(selectedWorld, selectedLevel, CandyAmount);
            }
			
			// Unlocks the finished level itself before handling the next one.
			DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.UnlockLevel(selectedWorld, selectedLevel, true);

            int nextLevel = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetNextLevel();
            int nextWorld = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetNextWorld();

            // A value of -1 from either getter skips the unlock flags.
            if (nextLevel != -1 && nextWorld != -1)
            {
                if (nextWorld != selectedWorld && !DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.IsWorldUnlocked(nextWorld)) DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetTempElement<bool>("WorldUnlocked", true);

				// Read before unlocking, so LevelUnlocked is true only when this completion newly
				// opened the next level.
				bool wasUnlockedBefore = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.IsLevelUnlocked(nextWorld, nextLevel);
                DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.UnlockLevel(nextWorld, nextLevel, true);
                DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetTempElement<bool>("LevelUnlocked", !wasUnlockedBefore);
            }

            // Progress is kept as a single score value built from world and level. The stored last
            // level only moves forward.
            int nextLevelInScore = DaldeVelSagaSocialFacade.ConvertWorldLevelToScore(nextWorld, nextLevel);
            int lastLevelInScore = DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetLastLevel();
            if (nextLevelInScore > lastLevelInScore)
            {
                DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.SetLastLevel(nextLevelInScore);
                DaldeVelSagaSocialFacade.SaveLastLevel(nextLevelInScore, 0);
            }

            int thisLevelInScore = DaldeVelSagaSocialFacade.ConvertWorldLevelToScore(selectedWorld, selectedLevel);
            DaldeVelSagaSocialFacade.FeedBeatLevel(thisLevelInScore);

            // Indices are zero-based, so adding 1 gives one-based numbers in the metadata.
            GALBENO.EveryplayBH.Singleton.SetMetaData("World", selectedWorld + 1);
            GALBENO.EveryplayBH.Singleton.SetMetaData("Level", selectedLevel + 1);
            GALBENO.EveryplayBH.Singleton.SetMetaData("Stars", levelCompleteInfo.candyPicked);

            ShowVictory();
        }
    }

    void OnDestroy () {
        // Clearing the singleton lets the next scene's manager register in its Awake.
        s_Instance = null;
        GALBENO.EveryplayBH.Singleton.stopRecord();
    }

    public void UsePotion()
    {
        // Does nothing when no player tile exists. With UnlimitedPotions, powers are granted
        // without spending a stored potion or counting the achievement.
        PlayerTileObject p = UnityEngine.Object.FindObjectOfType(typeof(PlayerTileObject)) as PlayerTileObject;
        if(p != null)
        {
            p.GainSuperPowers();
            if (!UnlimitedPotions)
            {
                C2FLoadSaveManager.SpendConsumablePotion();
                Hashtable param = new Hashtable();
                param.Add("targetItem", "Potion");
                AchievementManager.Singleton.IncreaseProgress(Achievement.Type.ITEM, 1, param);
            } 
            usedConsumablePotion = true;
            
        }
    }

    public void ShowVictory()
    {
        // Loading the Win scene destroys this one, so OnDestroy then clears the singleton and
        // stops recording.
        Application.LoadLevel("Win");
    }

    //Private Functions, this is internal execution

    private void ShowLose()
    {
        // Records the lost life before moving to the Loose scene.
        DaldeVel.Manager.DaldeVelSagaManager.Singleton.LostLife();
        Application.LoadLevel("Loose");
    }

    private void ShowChallenge()
    {
        // Finds the Challenge alert under the GameUI-tagged object, activates it and its children,
        // plays its animation and sends Show, which is allowed to have no receiver.
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        GameObject challengeAlert = gameUI.transform.Find("Camera/Anchor/Challenge").gameObject;
        challengeAlert.SetActiveRecursively(true);
        challengeAlert.animation.Play();
        challengeAlert.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
    }

    //GameOver verifier
    public class GameOver
    {
        /// <summary>
        /// Static search state shared by IsOver, FindMove and EnqueueNeighbors. Every IsOver call
        /// replaces it, so only one search uses it at a time.
        /// </summary>
        private static LevelSnapshot snapShot;
        private static Queue nextToVisit;
        /// <summary>
        /// One byte per cell; 1 marks a cell that has already been queued or dequeued, so it is not
        /// queued again.
        /// </summary>
        private static byte[,] visited;

        public static bool IsOver(LevelSnapshot snap)
        {
            snapShot = snap;

            // Any way out of a stuck position means the game is not over, and no search runs:
            // bombs, active super powers, a nonzero time machine count (including -1) or any
            // unlimited flag.
            if (snapShot.bombNumber > 0
                || snapShot.hasSuperPowers
                || LevelManager.GetInstance().GetTimeMachineUsesAvailable() != 0
                || LevelManager.GetInstance().UnlimitedBombs
                || LevelManager.GetInstance().UnlimitedPotions
                || LevelManager.GetInstance().UnlimitedTimeMachine)
            {
                return false;
            }

            return FindMove();
        }

        /// <summary>
        /// Breadth-first search from the player cell across walkable cells. It returns true (lost)
        /// unless it reaches a cell the player could act on.
        /// </summary>
        private static bool FindMove()
        {
            nextToVisit = new Queue();
            byte[,,] tileMapShot = snapShot.tileMapSnapshot;

            visited = new byte[tileMapShot.GetLength(0),tileMapShot.GetLength(1)];

            bool lose = true;

            Vector2 element = new Vector2(snapShot.positionX, snapShot.positionY);

            nextToVisit.Enqueue(element);
            while (nextToVisit.Count > 0 && lose)
            {
                element = (Vector2)nextToVisit.Dequeue();
                visited[(int)element.x, (int)element.y] = 1;
                
                byte currentTileType = tileMapShot[(int)element.x, (int)element.y, 0];
                byte currentTileColor = tileMapShot[(int)element.x, (int)element.y, 1];
                byte currentTileLevel = tileMapShot[(int)element.x, (int)element.y, 2];

                // The search spreads only from empty cells (255 from TakeSnapshot), holes with a
                // level above 0 and the starting player cell. Other reached cells are checked but
                // not passed through.
                if (currentTileType == 255
                    || (currentTileType == (byte) TileObject.TileType.HOLE && currentTileLevel > 0)
                    || ((snapShot.positionX == element.x && snapShot.positionY == element.y)))
                {
                    EnqueueNeighbors(element);
                }

                // Reaching candy, a rock, the exit, a 2x2 wall, a key while the player holds no
                // color, or a lock of the player's color counts as a move and ends the search.
                if (currentTileType == (byte) TileObject.TileType.CANDY 
                    || currentTileType == (byte) TileObject.TileType.ROCK 
                    || currentTileType == (byte) TileObject.TileType.EXIT 
                    || currentTileType == (byte) TileObject.TileType.WALL_2x2_S 
                    || currentTileType == (byte) TileObject.TileType.WALL_2x2_S_No 
                    || (currentTileType == (byte) TileObject.TileType.KEY && snapShot.color == TileObject.KeyLockColor.NONE)
                    || (currentTileType == (byte) TileObject.TileType.LOCK && currentTileColor == (byte) snapShot.color))
                {
                    lose = false;
                }
            }

            return lose;
        }

        /// <summary>
        /// Queues the four orthogonal neighbours that are not yet marked and are not WALL. All four
        /// are marked either way, so each wall is tested only once.
        /// </summary>
        private static void EnqueueNeighbors(Vector2 element)
        {
            Vector2[] neighbors = new Vector2[4];
            neighbors[0] = element + new Vector2(0, 1);
            neighbors[1] = element + new Vector2(0, -1);
            neighbors[2] = element + new Vector2(1, 0);
            neighbors[3] = element + new Vector2(-1, 0);

            foreach (Vector2 neighbor in neighbors)
            {
                if (visited[(int)neighbor.x, (int)neighbor.y] == 0
                    && snapShot.tileMapSnapshot[(int)neighbor.x, (int)neighbor.y, 0] != (int)TileObject.TileType.WALL)
                {
                    nextToVisit.Enqueue(neighbor);
                }
                visited[(int)neighbor.x, (int)neighbor.y] = 1;
            }
        }
    }
}
