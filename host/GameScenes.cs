// Scene builders for the level scenes: Game (and GenericLevel), Win, Loose, with the tile, player, bomb, ornament
// and footprint prefabs that LevelManager clones. Blank art: only the objects, components and inspector values the
// code looks up.
using CandyMaze.Level;
using UnityEngine;

namespace CandyMazeHost
{
    public static class GameScenes
    {
        static GameObject wall, wall2x2, wall2x2No, candy, exit, key, lockTile, hole, rock, player, bomb, ornament;
        static GameObject upPrint, downPrint, leftPrint, rightPrint, star;

        public static void Register()
        {
            Engine.Build(BuildPrefabs);
            Engine.RegisterScene("Game", BuildGame);
            Engine.RegisterScene("GenericLevel", BuildGame);
            Engine.RegisterScene("Win", BuildWin);
            Engine.RegisterScene("Loose", BuildLoose);
        }

        static GameObject Tile(string name, TileObject.TileType type)
        {
            GameObject go = Kit.Node(null, name);
            Kit.Add<TileObject>(go).tileType = type;
            return go;
        }

        // A sprite that TileObject colours with the tile's (or the player's) key colour.
        static void Tint(GameObject parent, string path)
        {
            Kit.Sprite(parent, path, "").gameObject.tag = "tint";
        }

        static UISpriteAnimation Animated(GameObject parent, string path)
        {
            return Kit.Add<UISpriteAnimation>(Kit.Node(parent, path));
        }

        static void BuildPrefabs()
        {
            wall = Tile("Wall", TileObject.TileType.WALL);
            Kit.Sprite(wall, "Sprite", "tiles/1");
            wall2x2 = Tile("Wall2x2", TileObject.TileType.WALL_2x2_S);
            Kit.Sprite(wall2x2, "Sprite", "tiles/1_4");
            wall2x2No = Tile("Wall2x2No", TileObject.TileType.WALL_2x2_S_No);
            candy = Tile("Candy", TileObject.TileType.CANDY);
            Kit.Sprite(candy, "Sprite", "candy/idle_00");
            Animated(candy, "Sprite");
            exit = Tile("Exit", TileObject.TileType.EXIT);
            Kit.Sprite(exit, "Base", "exit/base");
            Kit.Sprite(exit, "Door", "exit/door");
            key = Tile("Key", TileObject.TileType.KEY);
            Kit.Sprite(key, "Shadow", "key/shadow");
            Tint(key, "Ink");
            lockTile = Tile("Lock", TileObject.TileType.LOCK);
            Kit.Sprite(lockTile, "Shadow", "lock/shadow");
            Kit.Sprite(lockTile, "UncoloredSprite", "lock/base");
            Tint(lockTile, "Tint");
            foreach (string part in new[] { "Shadow", "UncoloredSprite", "Tint" })
            {
                Animated(lockTile, part);
            }
            hole = Tile("Hole", TileObject.TileType.HOLE);
            Tint(hole, "Trap");
            rock = Tile("Rock", TileObject.TileType.ROCK);

            player = Kit.Node(null, "Player");
            Kit.Add<PlayerTileObject>(player).tileType = TileObject.TileType.PLAYER;
            Kit.Add<PlayerBehaviour>(player);
            Tint(player, "tint");
            Kit.Sprite(player, "Eye", "einstein/down/eye/stand_00");
            Kit.Sprite(player, "Shadow", "einstein/down/shadow");
            Kit.Sprite(player, "SuperCape", "einstein/down/super/cape_00");
            foreach (string part in new[] { "tint", "Eye", "SuperCape" })
            {
                Animated(player, part);
            }
            foreach (string sound in new[] { "Walking", "GetInk", "Laser", "Candy", "Exit", "ActivePotion", "PotionLoop", "GetABomb", "BombExploding" })
            {
                Kit.Add<AudioSource>(Kit.Node(player, "Sound/" + sound));
            }

            bomb = Kit.Node(null, "InactiveBomb");
            Kit.Add<BombTileObject>(bomb).tileType = TileObject.TileType.INACTIVE_BOMB;
            Kit.Sprite(bomb, "Explosion/Fire", "bomb/explosion_00");
            // The explosion plays once (24 frames at 30 fps): the bomb explodes at 0.6 s and goes when it ends.
            UISpriteAnimation fire = Animated(bomb, "Explosion/Fire");
            fire.loop = false;
            for (int i = 0; i < 24; i++)
            {
                fire.atlasSprites.Add(string.Format("bomb/explosion_{0:00}", i));
            }
            Kit.Sprite(bomb, "Explosion/Center/Sprite", "bomb/center");

            ornament = Kit.Node(null, "Ornament");
            Kit.Sprite(ornament, "Sprite", "tiles/ornament");

            upPrint = Kit.Node(null, "FootprintUp");
            downPrint = Kit.Node(null, "FootprintDown");
            leftPrint = Kit.Node(null, "FootprintLeft");
            rightPrint = Kit.Node(null, "FootprintRight");

            star = Kit.Node(null, "Star");
            Kit.Sprite(star, "Sprite", "Win/star");
            Kit.Add<Animation>(star).clip = new AnimationClip { length = 0.3f };

            foreach (GameObject prefab in new[] { wall, wall2x2, wall2x2No, candy, exit, key, lockTile, hole, rock, player, bomb, ornament, upPrint, downPrint, leftPrint, rightPrint, star })
            {
                Kit.Prefab(prefab);
            }
        }

        // A HUD item button: the script on the button, an Icon sprite and a count Label.
        static void ItemButton<T>(GameObject parent, string path) where T : Component
        {
            GameObject button = Kit.Button(parent, path, null, null);
            Kit.Sprite(button, "Icon", "");
            Kit.Label(button, "Label", "0");
            Kit.Add<T>(button);
        }

        static void BuildGame()
        {
            GameObject camera = Kit.Node(null, "Main Camera");
            camera.tag = "MainCamera";
            Kit.Add<Camera>(camera);

            // The tile root: LevelManager first, so its Awake (which loads the level) runs before the HUD's.
            GameObject level = Kit.Node(null, "Level");
            LevelManager manager = Kit.Add<LevelManager>(level);
            manager.tileMap = Kit.Add<TileMap>(Kit.Node(level, "GameBasics/TileMap"));
            MoveHighlightManager move = Kit.Add<MoveHighlightManager>(Kit.Node(level, "MoveHighlight"));
            move.upHighlight = Kit.Sprite(move.gameObject, "Up", "Game/highlight").gameObject;
            move.downHighlight = Kit.Sprite(move.gameObject, "Down", "Game/highlight").gameObject;
            move.leftHighlight = Kit.Sprite(move.gameObject, "Left", "Game/highlight").gameObject;
            move.rightHighlight = Kit.Sprite(move.gameObject, "Right", "Game/highlight").gameObject;
            BombHighlightManager bombHighlight = Kit.Add<BombHighlightManager>(Kit.Node(level, "BombHighlight"));
            bombHighlight.rightPositionHolder = Kit.Sprite(bombHighlight.gameObject, "Right", "Game/bomb_ok").gameObject;

            manager.WallPrefab = wall;
            manager.Wall2x2Prefab = wall2x2;
            manager.Wall2x2NoPrefab = wall2x2No;
            manager.KeyPrefab = key;
            manager.LockPrefab = lockTile;
            manager.RockPrefab = rock;
            manager.PlayerPrefab = player;
            manager.CandyPrefab = candy;
            manager.ExitPrefab = exit;
            manager.InactiveBombPrefab = bomb;
            manager.HolePrefab = hole;
            manager.upFootprintPrefab = upPrint;
            manager.downFootprintPrefab = downPrint;
            manager.leftFootprintPrefab = leftPrint;
            manager.rightFootprintPrefab = rightPrint;
            manager.square1 = manager.horizontal1 = manager.vertical1 = new[] { ornament };
            manager.square2 = manager.horizontal2 = manager.vertical2 = new[] { ornament };

            // The HUD.
            GameObject ui = Kit.Node(null, "GameUI");
            ui.tag = "GameUI";
            Kit.Add<StarInitTemp>(ui);
            GameObject uiCamera = Kit.Node(ui, "Camera");
            Kit.Add<Camera>(uiCamera);
            Kit.Add<UICamera>(uiCamera);
            GameObject panel = Kit.Node(ui, "Camera/Anchor/Panel");
            Kit.Add<UIPanel>(panel);

            GameObject looseAlert = Kit.Node(panel, "LooseAlert");
            Kit.Label(looseAlert, "Label", "game.lose.title");
            Kit.Add<Animation>(looseAlert);
            looseAlert.SetActive(false);

            // In-level tutorials (levels whose "tutorial" is 6, 7, 8 or 10): each panel with its own UIPanel, which its
            // button closes; the item tutorials make their item unlimited.
            foreach (int n in new[] { 6, 7, 8, 10 })
            {
                GameObject tutorial = Kit.Node(panel, "Tutorial " + n);
                Kit.Add<UIPanel>(tutorial);
                Kit.Label(tutorial, "Text", "game.tutorial." + n);
                Kit.Add<TutorialButtonBehaviour>(Kit.Button(tutorial, "Button", null, null));
                if (n == 6) Kit.Add<BombTutorialBehaviour>(tutorial);
                if (n == 7) Kit.Add<PotionTutorialBehaviour>(tutorial);
                if (n == 8) Kit.Add<TimeMachineTutorialBehaviour>(tutorial);
                tutorial.SetActive(false);
            }

            ItemButton<BombButtonBehaviour>(panel, "Bomb");
            ItemButton<PotionButtonBehaviour>(panel, "Potion");
            ItemButton<TimeMachineButtonBehaviour>(panel, "TimeMachine");

            for (int i = 1; i <= 3; i++)
            {
                GameObject count = Kit.Node(panel, "Candy/" + i);
                Kit.Sprite(count, "Background", "Game/HUD/candy_off");
                Kit.Sprite(count, "Foreground", "Game/HUD/candy_on");
                Kit.Add<CandyCountBehaviour>(count).candyCount = i;
            }

            GameObject time = Kit.Node(panel, "Time");
            Kit.Sprite(time, "Background", "Game/HUD/time_off");
            Kit.Label(time, "Label", "");
            Kit.Add<TimeCounterBehaviour>(time);

            // Pause button and popup.
            GameObject pause = Kit.Node(panel, "Pause");
            Kit.Add<PausePopupControlBehaviour>(pause);
            Kit.Add<GamePauseControlBehaviour>(pause);
            Kit.Add<PauseTitle>(Kit.Label(pause, "Title", "").gameObject);
            Kit.Add<GamePauseResumeButtonBehaviour>(Kit.Button(pause, "Resume", null, null)).popup = pause;
            Kit.Add<SelectLevelBackButtonBehaviour>(Kit.Button(pause, "Map", null, null));
            StoreScene.AddFastBuy(pause);
            pause.SetActive(false);
            Kit.Add<GameHUDPauseButtonBehaviour>(Kit.Button(panel, "PauseButton", null, null)).pause = pause;
            StoreScene.AddBanner(panel);
            MenuScenes.PopupRoot(uiCamera).Gameplay = true;

            // The time-limit start popup: shown on TIME_LIMIT levels, its button closes it and starts play.
            if (LevelLoader.Instance.GetLevelInfo(GameManager.GetInstance().GetSelectedWorld(), GameManager.GetInstance().GetSelectedLevel()).type == CandyLevelType.TIME_LIMIT)
            {
                GameObject start = Kit.Node(panel, "TimeStart");
                Kit.Label(start, "Text", "game.timelimit.start");
                Kit.Add<TimeLevelStartButtonBehaviour>(Kit.Button(start, "Start", null, null));
            }
        }

        static void WinPanel(GameObject panel)
        {
            Kit.Label(panel, "Title", "");
            Kit.Node(panel, "Content");
        }

        static void BuildWin()
        {
            GameObject ui = Kit.Node(null, "WinUI");
            GameObject anchor = Kit.Node(ui, "Camera/Anchor");
            Kit.Add<Camera>(Kit.Node(ui, "Camera"));
            Kit.Add<UICamera>(Kit.Node(ui, "Camera"));
            WinControlBehaviour control = Kit.Add<WinControlBehaviour>(anchor);

            GameObject stars = Kit.Node(anchor, "Stars");
            WinPanel(stars);
            for (int i = 1; i <= 3; i++)
            {
                Kit.Node(stars, "Content/" + i).transform.localPosition = new Vector3(150 * (i - 2), 0, 0);
            }
            control.StarsPanel = Kit.Add<StarsPanelBehaviour>(stars);
            control.StarsPanel.StarPrefab = star;
            control.StarsPanel.StarSuccess = new AudioClip[3];
            stars.SetActive(false);

            GameObject end = Kit.Node(anchor, "End");
            WinPanel(end);
            Kit.Add<UITexture>(Kit.Node(end, "Content/Info/Video/Video"));
            Kit.Sprite(end, "Content/Info/Artwork", "Win/artwork");
            Kit.Button(end, "Content/Map", end, "OnSelectWorldButtonClick");
            Kit.Button(end, "Content/Next", end, "OnNextLevelButtonClick");
            Kit.Button(end, "Content/Retry", end, "OnRetryButtonClick");
            Kit.Button(end, "Content/Info/Video/Play", end, "PlayVideoButtonClick");
            control.EndPanel = Kit.Add<EndPanelBehaviour>(end);
            end.SetActive(false);

            GameObject beat = Kit.Node(anchor, "BeatFriend");
            WinPanel(beat);
            Kit.Node(beat, "Content/Info/Me");
            Kit.Node(beat, "Content/Info/Friend");
            Kit.Button(beat, "NextButton", beat, "OnNextButtonClick");
            control.FacebookBeatFriendPanel = Kit.Add<FacebookBeatFriendPanelBehaviour>(beat);
            beat.SetActive(false);
            MenuScenes.PopupRoot(Kit.Node(ui, "Camera"));
        }

        static void BuildLoose()
        {
            GameObject ui = Kit.Node(null, "LooseUI");
            Kit.Add<Camera>(Kit.Node(ui, "Camera"));
            Kit.Add<UICamera>(Kit.Node(ui, "Camera"));
            GameObject panel = Kit.Node(ui, "Camera/Anchor/Panel");
            Kit.Label(panel, "Title", "endgame.lose.title");
            Kit.Add<RetryButtonBehaviour>(Kit.Button(panel, "Retry", null, null));
            Kit.Add<SelectLevelBackButtonBehaviour>(Kit.Button(panel, "Map", null, null));
            StoreScene.AddFastBuy(panel);
            StoreScene.AddBanner(panel);
            MenuScenes.PopupRoot(Kit.Node(ui, "Camera"));
        }
    }
}
