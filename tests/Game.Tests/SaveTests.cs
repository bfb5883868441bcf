using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : TestGame
    {
        [Fact]
        public void SaveThenLoadRestoresProgress()
        {
            PersistentData.Reset();
            SaveGameData.iMaxLevelCompleted = 7;
            SaveGameData.iLives = 1;
            SaveGameData.m_nKeys = 2;
            SaveGameData.bSmartPlayerUnlocked = true;
            SaveGameData.LevelScores[3] = 1234;
            PersistentData.m_szBestWord = "QUARTZ";
            SaveSystem.SaveGame();

            PersistentData.Reset();
            Assert.Equal(0, SaveGameData.iMaxLevelCompleted);
            SaveSystem.LoadGame();

            Assert.Equal(7, SaveGameData.iMaxLevelCompleted);
            Assert.Equal(1, SaveGameData.iLives);
            Assert.Equal(2, SaveGameData.m_nKeys);
            Assert.True(SaveGameData.bSmartPlayerUnlocked);
            Assert.Equal(1234, SaveGameData.LevelScores[3]);
            Assert.Equal("QUARTZ", PersistentData.m_szBestWord);
        }
    }
}
