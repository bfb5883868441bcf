// The example player's set-up of scene 2, Level_Dynamic (the battle), with the prefabs it loads (enemies, their
// add-ons, the tile, the tutorial pop-up, the bubble texts); and of the DictionaryMaker scene, which runs the game's
// WordGameDictionaryMaker on the word list named by WORD_LIST (only when that scene is loaded).
using System;
using System.IO;
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        static GameObject Button(string name, GameObject parent, Component target, string function, string text = null, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            go.AddComponent<UIButton>();
            go.AddComponent<BoxCollider>();
            UIButtonMessage message = go.AddComponent<UIButtonMessage>();
            message.target = target == null ? null : target.gameObject;
            message.functionName = function;
            if (text != null) Label("Label", go, text);
            return go;
        }
        static UIPanel Panel(string name, GameObject parent, bool active = false) { return Add<UIPanel>(name, parent, active); }
        static UISprite Sprite(string name, GameObject parent, string spriteName, bool active)
        {
            UISprite sprite = Sprite(name, parent, spriteName);
            sprite.gameObject.SetActive(active);
            return sprite;
        }

        static void BuildBattle()
        {
            if (Engine.GetPrefab("Prefabs/Tile") == null) RegisterBattlePrefabs();
            GameObject ui = Obj("UI Root");
            ui.AddComponent<UICamera>();

            BattleController bc = Add<BattleController>("BattleController", ui);
            PowerUp powerUp = bc.gameObject.AddComponent<PowerUp>();
            foreach (string icon in PowerUpIcons)
                typeof(PowerUp).GetField("icon" + icon + "Prefab").SetValue(powerUp, Engine.GetPrefab("Prefabs/Icons/" + icon));
            Board board = Add<Board>("Board", ui);
            bc.LetterBox = new UISprite[8];
            for (int i = 0; i < 8; i++)
            {
                bc.LetterBox[i] = Sprite("Slot" + i, board.gameObject, "tile_space_grey");
                bc.LetterBox[i].gameObject.AddComponent<BoardSlot>();
                Label("Label", bc.LetterBox[i].gameObject);
            }
            TileSpawner tiles = Add<TileSpawner>("TileSpawner", ui);
            tiles.setDefaultCharacterSet();
            tiles.tilePreFabs = new[] { Engine.GetPrefab("Prefabs/Tile") };
            Add<EnemySpawner>("EnemySpawner", ui);

            Player player = Add<Player>("Player", ui);
            Animator heroAnimator = player.gameObject.AddComponent<Animator>();
            HealthBar health = Add<HealthBar>("HealthBar", player.gameObject);
            health.label_health = player.healthLabel = Label("Health", health.gameObject);
            player.maxhealthLabel = Label("MaxHealth", player.gameObject);
            bc.BasicEraser = Sprite("BasicEraser", player.gameObject, "hero_basic", false).gameObject;
            bc.SmartEraser = Sprite("SmartEraser", player.gameObject, "hero_smart", false).gameObject;
            bc.StrongEraser = Sprite("StrongEraser", player.gameObject, "hero_strong", false).gameObject;

            Add<StatSystem>("StatSystem", ui);
            Add<VFXPlayer>("VFXPlayer", ui);
            Add<SFXPlayer>("SFXPlayer", ui).gameObject.AddComponent<AudioSource>();
            Add<Overlay>("Overlay", ui);
            NGUIBubbleTextSpawner bubbles = Add<NGUIBubbleTextSpawner>("BubbleTextSpawner", ui);
            bubbles.fontPrefab = bubbles.letterPrefab = Engine.GetPrefab("Prefabs/BubbleText");
            bubbles.slashPrefab = bubbles.powPrefab = Engine.GetPrefab("Prefabs/Slash");
            TutorialController tutorial = Add<TutorialController>("TutorialController", ui);
            tutorial.InitialTutorialPrefab = Engine.GetPrefab("Prefabs/Tutorial");
            // Level 1's intro: each step shows its NEXT button, which calls TutButtonOnClick, ...2, ...3, ...4.
            string[] steps = { "BadGuy_1", "playerTut", "healthTut", "battleTut" };
            for (int i = 0; i < steps.Length; i++)
            {
                GameObject step = Obj(steps[i], tutorial.gameObject, false);
                typeof(TutorialController).GetField(steps[i]).SetValue(tutorial, step);
                GameObject next = Button("Next", step, bc, "TutButtonOnClick" + (i > 0 ? (i + 1).ToString() : ""), "NEXT", false);
                typeof(TutorialController).GetField("tut" + (i + 1) + "Button").SetValue(tutorial, next);
            }
            WordWick wick = Add<WordWick>("WordWick", ui);
            GameObject unlit = Obj("Unlit", wick.gameObject);
            unlit.AddComponent<SplinePathMeshBuilder>();
            unlit.AddComponent<Renderer>();
            bc.TimerObject = wick.gameObject;

            // READY, SET, SPELL: a group of letter tiles each, in the fields ReadyTiles, R_Tile... L2_Tile.
            foreach (string[] group in new[] { new[] { "ReadyTiles", "R", "E", "A", "D", "Y" }, new[] { "SetTiles", "S", "E2", "T" },
                new[] { "GoTiles", "S2", "P", "E3", "L", "L2" } })
            {
                GameObject tilesGroup = Obj(group[0], ui, false);
                typeof(BattleController).GetField(group[0]).SetValue(bc, tilesGroup.transform);
                for (int i = 1; i < group.Length; i++)
                {
                    UILabel letter = Label(group[i], tilesGroup, group[i].Substring(0, 1));
                    letter.gameObject.SetActive(false);
                    typeof(BattleController).GetField(group[i] + "_Tile").SetValue(bc, letter.transform);
                }
            }
            bc.TurnLabel = Label("TurnLabel", ui);
            bc.ValidWordInfo = Label("ValidWordInfo", ui);
            bc.WordScoreLabel = Label("WordScore", ui);
            Label("BattleText", ui);
            GameObject start = Button("StartButton", ui, bc, "StartNewRound", "START", false);
            start.AddComponent<Animation>();
            bc.StartButton = start.GetComponent<UIButton>();
            bc.EnemyArea = Button("EnemyArea", ui, bc, "TouchedEnemyArea", null, false);
            bc.AllSelection = Button("AllSelection", ui, bc, "TargetEnemy1", "ALL", false);
            bc.ShuffleTile = Button("ShuffleTile", ui, bc, "ShuffleTiles", "SHUFFLE", false);
            bc.ShuffleLabel = Label("Shuffles", ui);
            bc.PauseButton = Button("PauseButton", ui, bc, "OnClickTogglePause", "PAUSE");

            AARManager aar = Add<AARManager>("AARManager", ui);
            aar.gameObject.AddComponent<TextDatabase>();
            aar.Pausebutton = bc.PauseButton;
            aar.m_NormalAnimator = aar.m_SmartAnimator = aar.m_StrongAnimator = heroAnimator;
            aar.pan_ReportCard = Panel("ReportCard", ui);
            GameObject report = aar.pan_ReportCard.gameObject;
            aar.BestWordLabel = Label("BestWord", report);
            aar.HealthLabel = Label("Health", report);
            aar.TurnNumberLabel = Label("Rounds", report);
            aar.OverallLabel = Label("Score", report);
            aar.OverallLabel.gameObject.AddComponent<LerpScoreCount>();
            aar.Stars = Obj("Stars", report);
            for (int i = 1; i <= 3; i++)
            {
                GameObject star = Obj("Star" + i, aar.Stars);
                star.AddComponent<StarFill>();
                Obj("BG", star);
                Sprite("Fill", star, "star_fill");
                Sprite("Full", star, "star_full");
            }
            aar.Buttons = Obj("Buttons", report, false).transform;
            Button("Replay", aar.Buttons.gameObject, aar, "ReplayLevelWon", "REPLAY");
            Button("Map", aar.Buttons.gameObject, aar, "LoadMap", "MAP");
            aar.pan_Fail = Panel("Fail", ui);
            aar.pan_Fail.gameObject.AddComponent<Animator>();
            Button("MoreHealth", aar.pan_Fail.gameObject, aar, "BuyMoreHealth", "MORE HEALTH");
            Button("Replay", aar.pan_Fail.gameObject, aar, "ReplayLevelLost", "REPLAY");
            Button("Map", aar.pan_Fail.gameObject, aar, "LoadMapLost", "MAP");
            aar.LoadScreen = Obj("LoadScreen", ui, false);
            aar.HintText = Label("Hint", aar.LoadScreen);

            bc.PanPause = Panel("PausePanel", ui);
            bc.PanPause.gameObject.AddComponent<Animator>();
            Button("Resume", bc.PanPause.gameObject, bc, "OnClickTogglePause", "RESUME");
            Button("Restart", bc.PanPause.gameObject, aar, "ReplayLevelPause", "RESTART");
            Button("Quit", bc.PanPause.gameObject, aar, "LoadMapPause", "QUIT");
            bc.Restartlabel = Label("RestartCost", bc.PanPause.gameObject);

            // Lives, coins, the buy-shuffles pop-up and the congratulations panel they share.
            aar.pan_Lives = Panel("LivesPanel", ui);
            Lives lives = Add<Lives>("Lives", aar.pan_Lives.gameObject);
            lives.Heart1 = Sprite("Heart1", lives.gameObject, "heart");
            lives.Heart2 = Sprite("Heart2", lives.gameObject, "heart");
            lives.Heart3 = Sprite("Heart3", lives.gameObject, "heart");
            lives.Heart1_Empty = Sprite("Heart1_Empty", lives.gameObject, "heart_empty");
            lives.Heart2_Empty = Sprite("Heart2_Empty", lives.gameObject, "heart_empty");
            lives.Heart3_Empty = Sprite("Heart3_Empty", lives.gameObject, "heart_empty");
            aar.pan_coinbar = Panel("CoinBar", ui);
            Coins coins = Add<Coins>("Coins", aar.pan_coinbar.gameObject);
            coins.CoinDisplay = Label("Count", coins.gameObject);
            aar.pan_BuyCoins = coins.pan_GetCoins = Panel("GetCoins", ui);
            Label("Label", coins.pan_GetCoins.gameObject, "GET MORE COINS");
            AddBattleServices(aar, ui, report, coins);
            aar.pan_Congrats = Panel("Congrats", ui);
            GameObject congrats = aar.pan_Congrats.gameObject;
            aar.CongratsTitleText = Label("Title", congrats);
            aar.CongratsBodyText = Label("Body", congrats);
            aar.CongratsSprite = Sprite("Icon", congrats, null);
            GameObject ok = Button("OK", congrats, aar, "TurnOffCongratsScreen");
            aar.CongratsButtonText = Label("Label", ok);
            ShuffleController shuffle = Add<ShuffleController>("ShuffleController", ui);
            shuffle.Shuffle_Count_Label = bc.ShuffleLabel;
            shuffle.CoinbarGameObject = aar.pan_coinbar.gameObject;
            shuffle.CongratsGameobject = congrats;
            shuffle.CongratsTitleText = aar.CongratsTitleText;
            shuffle.CongratsBodyText = aar.CongratsBodyText;
            shuffle.CongratsButtonText = aar.CongratsButtonText;
            shuffle.BuyShufflesPurpleButtonGameobject = Button("BuyShufflesButton", ui, bc, "ShuffleTiles", "BUY SHUFFLES", false);
            shuffle.BuyShufflesGameobject = Panel("BuyShuffles", ui).gameObject;
            shuffle.buyShufflesAnimator = shuffle.BuyShufflesGameobject.AddComponent<Animator>();
            Button("Buy5", shuffle.BuyShufflesGameobject, shuffle, "Buy5Shuffles", "5 SHUFFLES");
            Button("Buy10", shuffle.BuyShufflesGameobject, shuffle, "Buy10Shuffles", "10 SHUFFLES");
            Button("Exit", shuffle.BuyShufflesGameobject, shuffle, "ExitShuffleButtonPush", "X");
            // No front end in this scene: the shared pop-ups take their battle branch.
        }

        static readonly string[] PowerUpIcons = { "Poison", "Health", "Damage", "Freeze", "Drain" };

        static void RegisterBattlePrefabs()
        {
            foreach (string icon in PowerUpIcons)
                Engine.RegisterPrefab("Prefabs/Icons/" + icon, Sprite("Icon" + icon, null, "powerup_icon_" + icon.ToLower()).gameObject);
            GameObject tile = Obj("Tile");
            Tile t = tile.AddComponent<Tile>();
            tile.AddComponent<BoxCollider>();
            tile.AddComponent<Animation>();
            t.tileAnimator = tile.AddComponent<Animator>();
            t.tileSprites = new[] { Sprite("Sprite", tile, "tile_standard") };
            t.letterLabel = Label("Letter", tile);
            t.scoreLabel = Label("Score", tile);
            GameObject multipliers = Obj("TileMultipliers", tile);
            multipliers.AddComponent<TileMultipliers>();
            Label("Label", Obj("TileMultiplier", multipliers));
            Label("Label", Obj("WordMultiplier", multipliers));
            Engine.RegisterPrefab("Prefabs/Tile", tile);

            GameObject addons = Obj("Enemy_Addons");
            GameObject wordBubbles = Obj("WordBubbles", addons);
            foreach (string bubble in new[] { "WordAttack", "Ability", "LetterAttack" })
                Label("PointsLabel", Label("Label", Obj(bubble, wordBubbles)).gameObject);
            Label("Label", Obj("EnemyTurnLabel", addons));
            Obj("EraserShavings", addons);
            Obj("TurnArrow", addons);
            HealthBar health = Add<HealthBar>("HealthBar", addons);
            health.label_health = Label("Health", health.gameObject);
            Label("Action", health.gameObject);
            Add<Animator>("FreezeElement", Obj("ActionBG", health.gameObject));
            Button("Selection", addons, null, null, null, false).AddComponent<UISprite>().spriteName = "enemy_select";
            GameObject stopTouch = Obj("StopTouch", addons, false);
            stopTouch.AddComponent<UIEventTrigger>();
            stopTouch.AddComponent<UISprite>().spriteName = "enemy_immune";
            Engine.RegisterPrefab("Prefabs/Enemy_Addons", addons);

            EnemyLibrary.Initialize();
            foreach (string id in ((CodexCollection)CodexManager.Project["Monsters"]).Entries.Keys)
            {
                string prefab = EnemyLibrary.GetEnemyInfo(id).prefab;
                GameObject enemy = Obj(prefab);
                enemy.AddComponent<EnemySpawned>();
                enemy.AddComponent<Animator>();
                Sprite("Character", enemy, "enemy_" + prefab);
                Add<LetterImmunityLabel>("Weakness", enemy);
                Engine.RegisterPrefab("Prefabs/Enemies/" + prefab, enemy);
            }

            GameObject popup = Obj("Tutorial");
            Tutorial tutorial = popup.AddComponent<Tutorial>();
            tutorial.Text = Label("Text", popup);
            tutorial.Icon = Sprite("Icon", popup, null);
            tutorial.TutorialStuff = Obj("TutorialStuff", popup, false);
            tutorial.TutorialStuff.AddComponent<Animation>();
            tutorial.Button = Button("Button", popup, null, "InitialTutorialOnClick", "OK").GetComponent<UIButton>();
            Engine.RegisterPrefab("Prefabs/Tutorial", popup);

            GameObject text = Obj("BubbleText");
            text.AddComponent<NGUIBubbleText>().m_label = Label("Label", text);
            Engine.RegisterPrefab("Prefabs/BubbleText", text);
            GameObject slash = Obj("Slash");
            slash.AddComponent<FadeAndDestroy>();
            slash.AddComponent<Slash>();
            Engine.RegisterPrefab("Prefabs/Slash", slash);
        }

        static void BuildDictionaryMaker()
        {
            string list = Environment.GetEnvironmentVariable("WORD_LIST");
            if (string.IsNullOrEmpty(list) || !File.Exists(list)) { Debug.LogError("WORD_LIST names no word list file"); return; }
            Add<WordGameDictionaryMaker>("WordGameDictionaryMaker").wordList = new TextAsset("wordList", File.ReadAllBytes(list));
        }
    }
}
