using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : TestGame
    {
        [Fact]
        public void StartLoadsTheTitleSceneAndTheSaveFile()
        {
            PersistentData.Reset();
            SaveGameData.iMaxLevelCompleted = 3;
            SaveSystem.SaveGame();
            PersistentData.Reset();

            StartGame();

            Assert.Equal(3, SaveGameData.iMaxLevelCompleted);
            string screen = Run("show");
            Assert.Contains("scene: Title (0)", screen);
            Assert.Contains("START", screen);
        }

        [Fact]
        public void StartButtonGoesToLevelOneTheFirstTime()
        {
            StartGame();
            Run("click UI Root/StartButton");
            Run("wait 0.5");

            Assert.Equal("Level_Dynamic", Application.loadedLevelName);
            Assert.Equal(1, SaveGameData.iLastLevelPlayed);
            Assert.True(SaveSystem.bHasSaveFile());
        }

        [Fact]
        public void StartButtonGoesToTheMapOnceALevelIsDone()
        {
            PersistentData.Reset();
            SaveGameData.iMaxLevelCompleted = 1;
            SaveSystem.SaveGame();
            StartGame();
            Run("click UI Root/StartButton");
            Run("wait 0.5");

            Assert.Contains("scene: NewFrontEnd (1)", Run("show"));
        }

        [Fact]
        public void TappingTheGuyHurtsHimWithASnare()
        {
            StartGame();
            Run("click UI Root/Guy");

            TitleScreen title = Find<TitleScreen>();
            Assert.True(title.TapGuyAnimator.GetBool("Hurt"));
            Assert.Equal(1, title.Snare.playCount);
        }

        [Fact]
        public void BackKeyQuitsOnlyOnceTheLoginBonusWasGiven()
        {
            StartGame();
            Run("key Escape");
            Assert.False(Engine.QuitRequested);

            SaveGameData.bLoginFacebookBonusGiven = true;
            Run("key Escape");
            Assert.True(Engine.QuitRequested);
        }
    }
}
