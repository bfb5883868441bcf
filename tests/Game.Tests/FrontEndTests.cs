using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExamplePlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The map (NewFrontEnd), reached from the title with levels completed.
    public class FrontEndTests : TestGame
    {
        // A save with levels 1..maxLevel completed at the given scores (3 stars by default), then Start on the title.
        void OpenMap(int maxLevel, int coins = 0, System.Action setup = null, params int[] scores)
        {
            PersistentData.Reset();
            SaveGameData.iMaxLevelCompleted = SaveGameData.iLastLevelPlayed = maxLevel;
            for (int n = 1; n <= maxLevel; n++) SaveGameData.LevelScores[n] = n <= scores.Length ? scores[n - 1] : 9000;
            PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();
            if (setup != null) setup();
            SaveSystem.SaveGame();
            StartGame();
            Unibiller.CreditBalance("coins", coins);
            Run("call TitleScreen.StartButton");
            Run("wait 1");
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);
        }
        static LevelButton Button(int n) { return Commands.FindObject("Level" + n + "/LevelButton").GetComponent<LevelButton>(); }
        static object Static(Type t, string name) { return t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
        static bool Active(string path) { return Commands.FindObject("UI Root/" + path).activeInHierarchy; }

        [Fact]
        public void MapShowsUnlockedLevelsStarsHeartsAndCoins()
        {
            OpenMap(3, 250, () => SaveGameData.iLives = 2, 100000, 2500, 4500);

            Assert.Equal(new[] { 3, 1, 2, 0 }, new[] { Button(1).iStars, Button(2).iStars, Button(3).iStars, Button(4).iStars });
            string screen = Run("show");
            Assert.Contains("Level1/LevelButton/Background: levelselect_button_gold", screen);
            Assert.Contains("Level3/LevelButton/Star2: star_full", screen);
            Assert.DoesNotContain("Level3/LevelButton/Star3: star_full", screen);
            Assert.Contains("Level4/LevelButton/Background: levelselect_button_normal", screen);
            Assert.Contains("Level4/LevelButton/Sparkle: sparkle", screen);
            Assert.Contains("Level5/LevelButton/Lock: levelselect_lock", screen);
            Assert.Contains("Level120/LevelButton/Background: levelselect_button_grey", screen);
            Assert.Contains("HUD/Stars/Count: 6", screen);
            Assert.Contains("HUD/Lives/Heart2: heart_full", screen);
            Assert.Contains("HUD/Lives/EmptyHeart3: heart_empty", screen);
            Assert.Contains("HUD/Coins/Count: 250", screen);
        }

        [Fact]
        public void PickingALevelShowsItsIntroAndPlayStartsTheBattle()
        {
            OpenMap(3, scores: new[] { 9000, 9000, 1500 });   // level 3's first star is at 2,000
            Run("click Level3/LevelButton/Button");
            string intro = Run("show");
            Assert.Contains("Intro/Title: LEVEL 3", intro);
            Assert.Contains("Intro/Enemy4/Sprite: enemy_slug_256x256", intro);
            Assert.Contains("Intro/BestScore/Score: 1,500", intro);
            Assert.DoesNotContain("Intro/Star1: star_full", intro);
            Run("click Intro/Back");
            Run("wait 1.1");
            Assert.False(Active("LevelIntro"));

            Run("click Level6/LevelButton/Button");   // locked: its intro opens but Play does nothing
            Run("click Intro/Play");
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);
            SaveGameData.iLives = 0;                   // no lives: the out-of-lives prompt instead
            Run("click Level4/LevelButton/Button");
            Run("click Intro/Play");
            Assert.Contains("Congrats/Title: OUT OF LIVES!", Run("show"));
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);

            SaveGameData.iLives = 2;
            Run("click Level4/LevelButton/Button");
            Assert.Contains("Intro/Enemy2/Sprite: enemy_multiey_256x256", Run("show"));
            Run("click Intro/Play");
            Assert.Equal("Level_Dynamic", Application.loadedLevelName);
            Assert.Same(LevelLibrary.GetWorldInfo(0).levels[4], Static(typeof(BattleController), "m_QueuedLevel"));
            Assert.Equal("multieye", ((List<WaveEnemyInfo>)Static(typeof(EnemySpawner), "m_SpawnList")).Single().name);
            SaveGameData.iLastLevelPlayed = 0;
            SaveSystem.LoadGame();
            Assert.Equal(4, SaveGameData.iLastLevelPlayed);
        }

        [Fact]
        public void AfterAWinTheNextLevelUnlocksAndItsIntroOpens()
        {
            PersistentData.bLevelWasJustUnlocked = true;
            OpenMap(3);
            Assert.Equal(100, SocialRecord.Progress[Achievements.ID["embarked"]]);
            Run("wait 1.5");
            Assert.True(Button(4).unockanim.isPlaying);
            Run("wait 2");
            string screen = Run("show");
            Assert.Contains("Intro/Title: LEVEL 4", screen);
            Assert.Contains("Level4/LevelButton/Background: levelselect_button_normal", screen);
            Assert.Contains("Level4/LevelButton/Sparkle: sparkle", screen);
            Assert.DoesNotContain("Level4/LevelButton/Lock", screen);

            // The last level won: no next level to unlock; the map still opens every world's gate.
            SaveGameData.iMaxLevelCompleted = SaveGameData.iLastLevelPlayed = 120;
            SaveGameData.m_nMaxWorldUnlocked = 6;
            SaveSystem.SaveGame();
            PersistentData.bLevelWasJustUnlocked = true;
            Run("load NewFrontEnd");
            Run("wait 4");
            Assert.Empty(Engine.Errors);
            Assert.False(Active("Map/World6Lock") || Active("LevelIntro"));
        }

        [Fact]
        public void TappingANewEnemyShowsItsCodexInfoAndPaysFiveCoins()
        {
            OpenMap(3);
            Run("click Level3/LevelButton/Button");
            Run("click Intro/Enemy4");
            string info = Run("show");
            Assert.Contains("EnemyInfo/Name: Slug", info);
            Assert.Contains("EnemyInfo/Health: 2", info);
            Assert.Contains("EnemyInfo/Turns: 2", info);
            Assert.Contains("EnemyInfo/Description: Slug is often bitter", info);
            Assert.Contains("Congrats/Title: A New Scroodle!", info);
            Run("click Congrats/OK");
            Assert.Equal(5, Coins());
            Run("click EnemyInfo/Back");
            Run("click Intro/Enemy5");                 // the same slug again: no more coins
            Assert.Equal(5, Coins());

            SaveGameData.iCoinBonusesGiven = 3;        // past the first three: paid at once, no pop-up
            Run("click EnemyInfo/Back");
            Run("click Intro/Back");
            Run("wait 1.1");
            Run("call FrontEndUI.ShowLevelIntro Level4/LevelButton");
            Run("click Intro/Enemy2");
            Assert.Contains("EnemyInfo/Name: Blinker", Run("show"));
            Assert.Equal(10, Coins());
            Assert.False(Active("Congrats"));
        }

        [Fact]
        public void ALostLifeComesBackAfterTwentyMinutesAndCanBeBought()
        {
            OpenMap(3, 0, () => { SaveGameData.iLives = 2; PersistentData.m_LifeTimeStamp = DateTime.Now.AddMinutes(-19).ToFileTime(); });
            Assert.Equal(2, SaveGameData.iLives);
            Assert.Matches("Lives/Timer: 0[01]:[0-9][0-9]", Run("show"));
            PersistentData.m_LifeTimeStamp = DateTime.Now.AddMinutes(-21).ToFileTime();
            Run("wait 0.1");
            Assert.Equal(3, SaveGameData.iLives);
            Assert.Contains("Lives/Timer: FULL", Run("show"));
            Run("click HUD/Lives/Add");
            Run("click GetLives/Buy");                 // full: the refill button is off
            Assert.False(Active("GetCoins"));
            Run("click GetLives/Close");

            SaveGameData.iLives = 1;
            PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();
            Run("click HUD/Lives/Add");
            Run("click GetLives/Buy");                 // no coins: the get-coins panel
            Assert.True(Active("GetCoins"));
            Assert.Equal(1, SaveGameData.iLives);
            Unibiller.CreditBalance("coins", 100);
            Run("click GetLives/Buy");
            Assert.Equal(3, SaveGameData.iLives);
            Assert.Equal(0, Coins());
            Assert.Contains("Congrats/Title: YOU GOT LIVES", Run("show"));

            // Fifty minutes after the last life went: two lives back, ten minutes to the next.
            SaveGameData.iLives = 0;
            PersistentData.m_LifeTimeStamp = DateTime.Now.AddMinutes(-50).ToFileTime();
            Run("wait 0.1");
            Assert.Equal(2, SaveGameData.iLives);
            Assert.Matches("Lives/Timer: (09:5[0-9]|10:00)", Run("show"));
        }

        [Fact]
        public void WalletShowsTheBalanceAndTheGetCoinsPanelOpensAndCloses()
        {
            OpenMap(3, 42);
            Assert.Contains("HUD/Coins/Count: 42", Run("show"));
            Run("click HUD/Coins/Add");
            Assert.Contains("GetCoins/Title: GET COINS", Run("show"));
            Run("click GetCoins/Close");
            Assert.False(Active("GetCoins"));
            Assert.True(Find<FrontEndUI>().InMap);
        }

        [Fact]
        public void StoreBuysAndEquipsHeroesWhichChangeHealthAndTurnTime()
        {
            OpenMap(3, 250);
            Run("click HUD/Store");
            Run("click Store/BuyStrong");              // 300: not enough
            Assert.Contains("Congrats/Title: NOT ENOUGH COINS!", Run("show"));
            Run("click Congrats/OK");
            Assert.True(Active("GetCoins"));
            Run("click GetCoins/Close");
            Assert.False(SaveGameData.bStrongPlayerUnlocked);

            Run("click Store/BuySmart");               // 200
            Assert.Contains("Congrats/Title: New Hero!", Run("show"));
            Run("click Congrats/OK");
            Assert.True(SaveGameData.bSmartPlayerUnlocked && SaveGameData.bSmartPlayerEquipped);
            Assert.Equal(50, Coins());
            Assert.Equal(new[] { 20f, 120f }, new[] { PersistentData.GetMaxHealth(), PersistentData.LevelRoundTime(4) });
            Run("click Store/Basic");
            Assert.Equal(new[] { 25f, 60f }, new[] { PersistentData.GetMaxHealth(), PersistentData.LevelRoundTime(4) });
            Assert.Contains("Store/Basic: PLAY", Run("show"));
            Run("click Store/Smart");
            Run("click Store/Close");
            Run("click Level4/LevelButton/Button");
            Assert.Contains("Intro/RoundTime: 120", Run("show"));
            SaveGameData.bSmartPlayerEquipped = false;
            SaveSystem.LoadGame();
            Assert.True(SaveGameData.bSmartPlayerEquipped);
        }

        [Theory]
        [InlineData("UnlockWorld/StarUnlock", 9000, 0, 0)]
        [InlineData("UnlockWorld/Skip", -1, 100, 0)]
        [InlineData("UnlockWorld/Keys", -1, 0, 3)]
        public void WorldGateOpensWithStarsCoinsOrKeys(string button, int score, int coins, int keys)
        {
            OpenMap(20, coins, () => SaveGameData.m_nKeys = keys, Enumerable.Repeat(score, 20).ToArray());
            string gate = Run("show");
            Assert.Contains("UnlockWorld/StarsNeeded: 30", gate);
            Assert.Equal(score > 0, gate.Contains("UnlockWorld/StarUnlock"));
            Assert.Contains(keys == 3 ? "UnlockWorld/KeysNeeded: USE 3 KEYS!" : "UnlockWorld/KeysNeeded: NEED 3 KEYS", gate);
            BoxCollider level21 = Commands.FindObject("Level21/LevelButton/Button").GetComponent<BoxCollider>();
            Assert.False(level21.enabled);

            Run("click " + button);
            Assert.Equal(2, SaveGameData.m_nMaxWorldUnlocked);
            Assert.Contains("Congrats/Title: World Unlocked!", Run("show"));
            Run("click Congrats/OK");
            Run("wait 4");
            Assert.True(level21.enabled);
            Assert.Contains("Intro/Title: LEVEL 21", Run("show"));
            Assert.Equal(0, Coins());
            Run("call FrontEndUI.StarsInfo");
            Assert.Contains("You need " + (score > 0 ? 20 : 80) + " MORE STARS", Run("show"));
        }

        [Fact]
        public void SettingsSilenceMusicAndSoundAndCreditsOpenAndClose()
        {
            OpenMap(3);
            SFXPlayer sfx = Find<SFXPlayer>();
            Assert.True(sfx.GetComponent<AudioSource>().isPlaying);
            Run("click HUD/Settings");
            Run("click Settings/Music");
            Run("click Settings/Sound");
            Assert.False(PersistentData.bMusicOn || PersistentData.bSoundOn);
            Assert.False(sfx.GetComponent<AudioSource>().isPlaying);
            Assert.Null(sfx.PlayNamedSound("Tap"));
            string screen = Run("show");
            Assert.Contains("Music/MusicOff: music_off", screen);
            Assert.Contains("Sound/SoundOff: sound_off", screen);
            Run("click Settings/Credits");
            Assert.Contains("Credits/Text:", Run("show"));
            Run("click Credits/Back");
            Run("click Settings/Close");
            Assert.False(Active("Credits") || Active("Settings"));
        }

        [Fact]
        public void DebugPanelUnlocksGivesCoinsSimulatesAndResets()
        {
            OpenMap(3);
            Run("click HUD/Debug");
            Run("click DebugSettings/UnlockLevels");
            Assert.Contains("Level120/LevelButton/Background: levelselect_button_normal", Run("show"));
            Run("click DebugSettings/GetCoins");
            Assert.Contains("HUD/Coins/Count: 140", Run("show"));
            Run("click DebugSettings/Simulate");
            Assert.True(Button(7).iStars >= 2 && Button(120).iStars >= 2);
            Run("click DebugSettings/Reset");
            Run("wait 0.1");
            Assert.Equal(0, SaveGameData.iMaxLevelCompleted);
            Assert.Equal(0, Coins());
            string screen = Run("show");
            Assert.Contains("Level2/LevelButton/Lock: levelselect_lock", screen);
            Assert.Contains("HUD/Stars/Count: 0", screen);
        }

        [Fact]
        public void LoadingScreenShowsAHintWhileTheBattleLoads()
        {
            OpenMap(3);
            FrontEndUI ui = Find<FrontEndUI>();
            List<string> hints = new List<string>();
            for (int i = 1; i <= 12; i++) hints.Add(ui.GetComponent<TextDatabase>().GetText("Hint" + i));
            Run("click Level2/LevelButton/Button");
            Run("click Intro/Play");
            Assert.Equal("Level_Dynamic", Application.loadedLevelName);
            Assert.Contains(ui.HintText.text, hints);
        }

        [Fact]
        public void TemplateMenusOpenPagesAndRefuseScenesTheGameDoesNotHold()
        {
            OpenMap(3);
            Run("gui Start");
            Run("wait 0.1");
            Assert.Contains("gui button: [Level Select]", Run("show"));
            foreach (string page in new[] { "Options", "Credits" })
            {
                Run("gui " + page);
                Run("wait 0.1");
                Assert.Contains("gui label: Menu not implemented", Run("show"));
                Run("gui Back");
                Run("wait 0.1");
                Assert.Contains("gui button: [New Game]", Run("show"));
            }
            Run("gui New Game");
            Run("wait 1.8");
            Assert.Empty(Engine.Errors); // the screen still fades out for 2 seconds
            Run("wait 0.7");
            Assert.Contains(Engine.Errors, e => e.StartsWith("Level 'Example' (-1) couldn't be loaded"));
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);
        }
    }
}
