// The example player's set-up of scene 1, NewFrontEnd (the map): six worlds of level buttons with their gates, the
// HUD (stars, lives, coins) and the pop-ups (level intro, enemy info, store, settings, credits, debug, world unlock,
// congrats, loading), plus the template's GameSystem, MenuController and Overlay. Slots not wired here are filled
// by the engine.
using System;
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        static void BuildFrontEnd()
        {
            GameObject root = Obj("UI Root");
            root.AddComponent<UICamera>();
            GameObject system = Obj("GameSystemObject");
            system.AddComponent<Overlay>(); system.AddComponent<MenuController>(); system.AddComponent<GameSystem>();
            SFXPlayer sfx = Add<SFXPlayer>("SFXPlayer", root);
            sfx.gameObject.AddComponent<AudioSource>();
            sfx.bStartFrontEndMusic = true;
            Add<FacebookRemote>("FacebookRemote", root); // before FrontEndUI: its Start signs in to achievements
            FrontEndUI ui = Add<FrontEndUI>("FrontEndUI", root);
            ui.gameObject.AddComponent<TextDatabase>();

            // An inspector slot by name, a panel (inactive until shown), a button that messages its target.
            Action<Component, string, object> Set = (c, field, value) => c.GetType().GetField(field).SetValue(c, value);
            Func<string, GameObject, UIPanel> Panel = (name, parent) => Obj(name, parent, false).AddComponent<UIPanel>();
            Func<string, GameObject, Component, string, string, GameObject> Button = (name, parent, target, function, text) =>
            {
                GameObject go = Label(name, parent, text).gameObject;
                go.AddComponent<BoxCollider>();
                UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
                msg.target = target.gameObject;
                msg.functionName = function;
                return go;
            };

            // The map: LevelButtons/World<w>/Level<n>/LevelButton/{LevelNumber, Button, ...}, one per LevelLibrary level.
            UIPanel map = Add<UIPanel>("Map", root);
            ui.WorldSelectDraggable = map.transform;
            GameObject levels = Obj("LevelButtons", map.gameObject), world = null;
            LevelLibrary.Initialize();
            int count = LevelLibrary.GetWorldInfo(0).levels.Count - 1;
            for (int n = 1; n <= count; n++)
            {
                int w = (n - 1) / 20 + 1;
                if ((n - 1) % 20 == 0)
                {
                    world = Obj("World" + w, levels);
                    world.transform.localPosition = new Vector3((w - 1) * 2000, 0, 0);
                }
                NumberedInfo info = Add<NumberedInfo>("Level" + n, world);
                info.transform.localPosition = new Vector3((n - 1) % 20 * 100, n % 2 * 60, 0);
                info.info = n;
                info.myWorldNumber = w;
                info.isWorldGate = n > 1 && (n - 1) % 20 == 0;
                LevelButton lb = Add<LevelButton>("LevelButton", info.gameObject);
                lb.unockanim = lb.gameObject.AddComponent<Animation>();
                lb.unockanim["default"].endEvent = "Unlock";
                Label("LevelNumber", lb.gameObject);
                Button("Button", lb.gameObject, ui, "ShowLevelIntro", "");
                lb.Background = Sprite("Background", lb.gameObject, "levelselect_button_grey");
                lb.LockSprite = Sprite("Lock", lb.gameObject, "levelselect_lock");
                lb.Sparkle = Sprite("Sparkle", lb.gameObject, "sparkle").gameObject;
                lb.Sparkle.SetActive(false);
                for (int s = 1; s <= 3; s++)
                {
                    UISprite full = Sprite("Star" + s, lb.gameObject, "star_full");
                    full.gameObject.SetActive(false);
                    Set(lb, "Star_" + s + "_Full", full);
                    Set(lb, "Star_" + s + "_Empty", Sprite("EmptyStar" + s, lb.gameObject));
                }
            }
            for (int w = 2; w <= 6; w++)
            {
                Set(ui, "World" + w + "Lock", Sprite("World" + w + "Lock", map.gameObject, "world_lock").gameObject);
                Set(ui, "World" + w + "UnlockButton", Button("World" + w + "UnlockButton", map.gameObject, ui, "TurnOnUnlockWorldScreen", "UNLOCK WORLD " + w));
            }
            ui.PlayerPicture = Add<PlayerPicUnlockAnim>("PlayerPicture", map.gameObject).transform;
            Add<UITexture>("Picture", ui.PlayerPicture.gameObject);

            // The HUD: stars, lives (hearts, timer), coins, and the map's buttons.
            GameObject hud = Obj("HUD", root);
            ui.starCounter = Add<StarCounter>("Stars", hud);
            Label("Count", ui.starCounter.gameObject);
            Button("Info", ui.starCounter.gameObject, ui, "StarsInfo", "?");
            Lives lives = Add<Lives>("Lives", hud);
            for (int h = 1; h <= 3; h++)
            {
                Set(lives, "Heart" + h, Sprite("Heart" + h, lives.gameObject, "heart_full"));
                Set(lives, "Heart" + h + "_Empty", Sprite("EmptyHeart" + h, lives.gameObject, "heart_empty"));
            }
            Label("Timer", lives.gameObject).gameObject.AddComponent<LivesTimerUpdater>();
            Button("Add", lives.gameObject, lives, "EnterGetLives", "+");
            Coins coins = Add<Coins>("Coins", hud);
            coins.CoinAnimator = coins.gameObject.AddComponent<Animator>();
            coins.CoinDisplay = Label("Count", coins.gameObject);
            Button("Add", coins.gameObject, coins, "EnterGetCoins", "+");
            Button("Store", hud, ui, "BringUpStoreScreen", "STORE");
            Button("Settings", hud, ui, "EnterSettings", "SETTINGS");
            Button("Debug", hud, ui, "EnterDebugSettings", "DEBUG");

            // Level intro: title, clock, best score, stars, the enemies (tap for info) with their new-enemy coin bonus.
            LevelIntro intro = Panel("LevelIntro", root).gameObject.AddComponent<LevelIntro>();
            ui.pan_LevelIntro = intro.pan_LevelIntro = intro.GetComponent<UIPanel>();
            GameObject box = Obj("Intro", intro.gameObject);
            intro.IntroTransform = box.AddComponent<Animation>().transform;
            intro.IntroLevelLabel = Label("Title", box);
            intro.ClockSprite = Sprite("Clock", box, "clock");
            intro.LevelRoundTime = Label("RoundTime", box);
            intro.BestScoreTransform = Obj("BestScore", box).transform;
            intro.BestScoreString = Label("Score", intro.BestScoreTransform.gameObject);
            for (int s = 1; s <= 3; s++)
            {
                UISprite full = Sprite("Star" + s, box, "star_full");
                full.gameObject.SetActive(false);
                Set(intro, "s_FullStar" + s, full);
                Set(intro, "s_EmptyStar" + s, Sprite("EmptyStar" + s, box));
            }
            for (int e = 1; e <= 5; e++)
            {
                // Enemies 1-3 show a level of three, 2 alone a level of one, 4 and 5 a level of two.
                GameObject enemy = Button("Enemy" + e, box, intro, "Enemy" + (e > 3 ? e - 3 : e) + "InfoScreenGo", "");
                Set(intro, "Enemy" + e, enemy);
                Set(intro, "sprite_IntroEnemy" + e, Sprite("Sprite", enemy));
                Set(intro, "coinBonus_" + e, Label("CoinBonus", enemy, "+5 COINS").gameObject);
            }
            intro.newScroodleLabel_1 = Label("New", intro.Enemy2, "NEW! TAP ME").gameObject;
            intro.newScroodleLabel_2a = Label("New", intro.Enemy4, "NEW! TAP ME").gameObject;
            intro.newScroodleLabel_3a = Label("New", intro.Enemy1, "NEW! TAP ME").gameObject;
            Button("Play", box, ui, "ButtonLoadLevel", "PLAY");
            Button("Back", box, intro, "ExitLevelIntro", "BACK");

            // Enemy info, from the Codex data.
            EnemyInfoScreen enemyInfo = Panel("EnemyInfo", root).gameObject.AddComponent<EnemyInfoScreen>();
            enemyInfo.pan_EnemyInfo = enemyInfo.GetComponent<UIPanel>();
            enemyInfo.EnemyNameLabel = Label("Name", enemyInfo.gameObject);
            enemyInfo.EnemySprite = Sprite("Sprite", enemyInfo.gameObject);
            enemyInfo.EnemIntLabel = Label("Intelligence", enemyInfo.gameObject);
            enemyInfo.EnemHealthLabel = Label("Health", enemyInfo.gameObject);
            enemyInfo.EnemyTurnLabel = Label("Turns", enemyInfo.gameObject);
            enemyInfo.EnemyDescription = Label("Description", enemyInfo.gameObject);
            Button("Back", enemyInfo.gameObject, enemyInfo, "ExitEnemyIntro", "BACK");

            // Get lives and get coins.
            lives.pan_BuyLives = Panel("GetLives", root);
            lives.BuyLivesButton = Button("Buy", lives.pan_BuyLives.gameObject, lives, "BuyLives", "REFILL: 100 COINS").AddComponent<UIButton>();
            Button("Close", lives.pan_BuyLives.gameObject, lives, "ExitGetLives", "X");
            coins.pan_GetCoins = Panel("GetCoins", root);
            Label("Title", coins.pan_GetCoins.gameObject, "GET COINS");
            Button("Close", coins.pan_GetCoins.gameObject, coins, "ExitGetCoins", "X");

            // Heroes store: the basic hero, the smart one (200 coins) and the strong one (300).
            ui.pan_Store = Panel("Store", root);
            GameObject store = ui.pan_Store.gameObject;
            ui.BasicBuyLabel = Button("Basic", store, ui, "EquipBasic", "").GetComponent<UILabel>();
            ui.SmartEquipButton = Button("Smart", store, ui, "EquipSmart", "");
            ui.SmartBuyLabel = ui.SmartEquipButton.GetComponent<UILabel>();
            ui.StrongEquipButton = Button("Strong", store, ui, "EquipStrong", "");
            ui.StrongBuyLabel = ui.StrongEquipButton.GetComponent<UILabel>();
            ui.SmartCoinsGameObject = Button("BuySmart", store, ui, "BuySmart", "SMART HERO: 200 COINS");
            ui.StrongCoinsGameobject = Button("BuyStrong", store, ui, "BuyStrong", "STRONG HERO: 300 COINS");
            foreach (string hero in new[] { "Basic", "Smart", "Strong" })
                Set(ui, hero + "SelectionCircle", Sprite(hero + "Selected", store, "selection_circle").gameObject);
            Button("Close", store, ui, "ExitStoreScreen", "X");

            // Settings (music, sound, credits) and credits.
            ui.pan_Settings = Panel("Settings", root);
            GameObject settings = ui.pan_Settings.gameObject;
            sfx.MusicOnSprite = Sprite("MusicOn", Button("Music", settings, sfx, "MusicToggle", "MUSIC"), "music_on");
            sfx.MusicOffSprite = Sprite("MusicOff", sfx.MusicOnSprite.transform.parent.gameObject, "music_off");
            sfx.SoundOnSprite = Sprite("SoundOn", Button("Sound", settings, sfx, "SoundToggle", "SOUND"), "sound_on");
            sfx.SoundOffSprite = Sprite("SoundOff", sfx.SoundOnSprite.transform.parent.gameObject, "sound_off");
            sfx.MusicOffSprite.enabled = sfx.SoundOffSprite.enabled = false;
            Button("Credits", settings, ui, "EnterCredits", "CREDITS");
            Button("Close", settings, ui, "ExitSettings", "X");
            ui.pan_Credits = Panel("Credits", root).gameObject;
            Label("Text", ui.pan_Credits, "A word battle game. Thanks for playing!");
            Button("Back", ui.pan_Credits, ui, "ExitCredits", "BACK");

            // Debug panel.
            ui.pan_DebugSettings = Panel("DebugSettings", root);
            foreach (string[] b in new[] {
                new[] { "UnlockLevels", "UnLockLevels_OnRelease", "UNLOCK LEVELS" }, new[] { "GetCoins", "GetCoins_OnRelease", "+140 COINS" },
                new[] { "Reset", "ResetGame_OnRelease", "RESET GAME" }, new[] { "Simulate", "SimulateGame_OnRelease", "SIMULATE" },
                new[] { "UnlockTwenty", "UnlockTwenty_OnRelease", "UNLOCK 18" }, new[] { "UnlockFourteen", "UnlockFourteen_OnRelease", "UNLOCK 100" },
                new[] { "Close", "ExitDebugSettings", "X" } })
                Button(b[0], ui.pan_DebugSettings.gameObject, ui, b[1], b[2]);

            // World unlock: stars, keys or coins.
            ui.pan_UnlockWorld = Panel("UnlockWorld", root);
            UnlockWorld unlock = ui.pan_UnlockWorld.gameObject.AddComponent<UnlockWorld>();
            GameObject gate = ui.UnlockScreen = unlock.UnlockWorldScreen = unlock.gameObject;
            ui.l_CurrentStars = Label("CurrentStars", gate);
            ui.l_StarsNeeded = Label("StarsNeeded", gate);
            unlock.StarLabels = Label("StarLabels", gate, "COLLECT MORE STARS").gameObject;
            unlock.StarUnlockButton = Button("StarUnlock", gate, unlock, "CollectMoreStars", "UNLOCK WITH STARS");
            unlock.UnlockHint = Label("UnlockHint", gate, "YOU HAVE ENOUGH STARS!").gameObject;
            ui.l_AskFriends = Button("Keys", gate, unlock, "AskFacebookFriends", "").GetComponent<UILabel>();
            ui.l_KeysNeeded = Label("KeysNeeded", gate);
            for (int f = 1; f <= 3; f++) Set(ui, "Friend_" + f + "_sprite", Sprite("Friend" + f, gate, "friend_key"));
            ui.l_SkipCost = Button("Skip", gate, unlock, "SkipPayment", "").GetComponent<UILabel>();
            Button("Close", gate, ui, "TurnOffUnlockWorldScreen", "X");
            unlock.BuyCoinsScreen = coins.pan_GetCoins.gameObject;

            // The shared congrats pop-up (the game's messages and the lives' and coins' congrats) and the loading screen.
            ui.CongratsScreen = lives.CongratsGameobject = coins.CongratsGameobject = Obj("Congrats", root, false);
            ui.l_Congrats_Title = lives.CongratsTitleText = coins.CongratsTitleText = Label("Title", ui.CongratsScreen);
            ui.l_Congrats = lives.CongratsBodyText = coins.CongratsBodyText = Label("Text", ui.CongratsScreen);
            ui.l_Congrats_Button = lives.CongratsButtonText = coins.CongratsButtonText =
                Button("OK", ui.CongratsScreen, ui, "TurnOffCongratsScreen", "").GetComponent<UILabel>();
            ui.LoadScreen = Obj("LoadScreen", root, false);
            Label("Title", ui.LoadScreen, "LOADING...");
            ui.HintText = Label("Hint", ui.LoadScreen);
            AddServices(ui, root, hud, settings, intro, box, coins);
        }
    }
}
