using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;
using ExamplePlayer;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : TestGame
    {
        static BattleController Bc { get { return Find<BattleController>(); } }
        static List<CharacterBase> Enemies { get { return Bc.Enemies; } }
        static Player Hero { get { return Find<Player>(); } }

        // A save with the levels before this one done and the first ad seen (a win's Map goes to the map), the
        // title, then the level through the map; enemies, when given, replace the level's own.
        void Enter(int level, params string[] enemies)
        {
            SaveGameData.iMaxLevelCompleted = Math.Max(SaveGameData.iMaxLevelCompleted, level - 1);
            SaveGameData.m_nMaxWorldUnlocked = (level - 1) / 20 + 1;
            SaveGameData.bPlayAdOnce = true;
            SaveGameData.iLives = 3;
            PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();
            SaveSystem.SaveGame();
            StartGame();
            EnterLevel(level, enemies);
        }

        // Ready, set, spell, the deal, then the player's turn.
        void StartRound() { Run("click StartButton"); Run("wait 8"); }

        void Spell(string word)
        {
            foreach (char c in word)
                Run("click " + Tiles.First(t => t.letter == c && !Bc.m_selectedTiles.Contains(t)).name);
        }

        [Fact]
        public void EnteringALevelSpawnsItsEnemiesEquipsTheHeroAndLoadsTheDictionaries()
        {
            SaveGameData.bBasicPlayerEquipped = false;
            SaveGameData.bSmartPlayerEquipped = true;
            Enter(9);

            string screen = Run("show");
            Assert.Contains("label  UI Root/TurnLabel: [000000]ROUND 1", screen);
            Assert.Contains("sprite UI Root/Player/SmartEraser: hero_smart", screen);
            Assert.Contains("sprite UI Root/EnemySpawner/Blinker/Character: enemy_multieye", screen);
            Assert.Equal(new[] { "Bolt:5", "Blinker:8", "Blob:8" }, Enemies.Select(e => e.name + ":" + e.Health));
            Assert.Equal(20, Hero.MaxHealth);
            Assert.True(TileSpawner.m_playerDictionary.bCheckWord("THINK"));
            Assert.True(TileSpawner.m_AIDictionary.m_allWords.Count > 30000);

            StartRound();
            screen = Run("show");
            Assert.Contains("UI Root/EnemySpawner/Blob/Enemy_Addons(Clone)/HealthBar/Health: 8", screen);
            Assert.Contains("UI Root/EnemySpawner/Blob/Enemy_Addons(Clone)/HealthBar/Action: 3", screen);
        }

        [Fact]
        public void LevelOneTeachesTheGameWithTheWordThink()
        {
            StartGame();
            Run("click UI Root/StartButton");
            foreach (string step in new[] { "BadGuy_1", "playerTut", "healthTut", "battleTut" })
            {
                Run("wait 5");
                Run("click " + step + "/Next");
            }
            Run("wait 1");
            StartRound();
            Assert.Contains("I bet you can't even [ff0000]THINK[000000] up a word!", Run("show"));
            Assert.Equal("KXIXNHXT", string.Concat(Tiles.Select(t => t.letter)));

            Run("click Tutorial(Clone)/Button");
            Run("click Tile{1}");
            Assert.Empty(Bc.m_selectedTiles);
            Spell("THINK");
            Run("wait 1");
            Assert.Contains("tap the Scroodle to submit your word", Run("show"));
            Run("click Tentacle/Enemy_Addons(Clone)/Selection");
            Run("wait 5");

            Assert.True(PersistentData.bInitialTutorialCompleted);
            Assert.Equal(0, Enemies[0].Health);
            Assert.Equal(1, SaveGameData.iMaxLevelCompleted);
            Assert.Contains("label  UI Root/ReportCard/BestWord: 'THINK'", Run("show"));
        }

        [Fact]
        public void ARoundStartsWithReadySetSpellTheBoardPowersADealAndThePlayersTimedTurn()
        {
            Enter(10);
            Run("click StartButton");
            Run("wait 1");
            Assert.Contains("label  UI Root/ReadyTiles/Y: Y", Run("show"));
            Run("wait 1");
            Assert.Contains("label  UI Root/SetTiles/T: T", Run("show"));
            Run("wait 1");
            Assert.Contains("label  UI Root/GoTiles/L2: L", Run("show"));
            Run("wait 5");

            string screen = Run("show");
            Assert.Contains("label  UI Root/Board/Slot4/Label: DL", screen);
            Assert.Contains("sprite UI Root/Board/Slot4: tile_space_blue", screen);
            string letters = string.Concat(Tiles.Select(t => t.letter));
            Assert.Equal(8, letters.Length);
            Assert.NotEmpty(TileSpawner.m_AIDictionary.GetWordList(3, 8, string.Concat("ABCDEFGHIJKLMNOPQRSTUVWXYZ".Except(letters))));
            // Level 10 brings in the poison power-up, with its tutorial.
            Assert.Equal(RPGSystem.ETilePowerUpType.poison, Tiles[5].powerUpInfo.eType);
            Assert.Contains("[ff0000]Poison power-up tiles HURT YOU", screen);
            Assert.Same(Hero, Bc.m_RoundInfo.turnOwner);

            Run("click Tutorial(Clone)/Button");
            Run("wait 2");
            Assert.InRange(Find<SplinePathMeshBuilder>().ToTF, 0.5f, 0.99f);
        }

        [Fact]
        public void SpellingAWordChecksItAsTheTilesAreTapped()
        {
            Enter(64);
            StartRound();
            Deal("CATXSBQZ");
            Run("click Tile{0}");
            Run("click Tile{0}");
            Assert.Empty(Bc.m_selectedTiles);

            Spell("CA");
            Run("click EnemyArea");
            Assert.Equal("MUST USE AT LEAST 3 LETTERS", Bc.ValidWordInfo.text);
            Run("wait 1");
            Spell("X");
            Run("click EnemyArea");
            Assert.Equal("WORD NOT IN DICTIONARY", Bc.ValidWordInfo.text);
            Run("wait 1");

            Run("click Tile{3}");
            Spell("T");
            Assert.Equal("tile_blue", Tiles[0].tileSprites[0].spriteName);
            string screen = Run("show");
            Assert.Contains("label  UI Root/EnemySpawner/Yellow Post-it/Weakness: N", screen);
            Assert.True(Commands.FindObject("Milton/Enemy_Addons(Clone)/Selection").activeInHierarchy);
            Run("click Yellow Post-it/Enemy_Addons(Clone)/StopTouch");
            Assert.Equal("WORD STARTS WITH WRONG LETTER", Bc.ValidWordInfo.text);
        }

        [Fact]
        public void AWordHitsWithItsLetterScoresAndTheBoardsMultipliers()
        {
            Enter(20);
            StartRound();
            Deal("PLANETSX");
            Spell("PLANETS");
            Run("click AllSelection");
            Run("wait 6");

            // P3 L1 A1 N1x2 E1 T1 S1, the whole word doubled, on every enemy through the ALL slot.
            Assert.Equal(20, SaveGameData.m_nTotalPoints);
            Assert.Equal("PLANETS", SaveGameData.m_szBestWord);
            Assert.All(Enemies, e => Assert.Equal(0, e.Health));
        }

        [Fact]
        public void PowerUpTilesDoubleHealPoisonDrainAndFreeze()
        {
            Enter(64);
            StartRound();
            Deal("TEASEXQZ");
            PowerUp powers = Find<PowerUp>();
            powers.SetupPoisonPowerup(Tiles[0]);
            powers.SetupHealthPowerup(Tiles[1]);
            powers.SetupDrainPowerup(Tiles[2]);
            powers.SetupDamagePowerup(Tiles[3]);
            powers.SetupFreezePowerup(Tiles[4]);
            Hero.Health = 10;
            Spell("TEASE");
            Run("call BattleController.TargetEnemy1");
            Run("wait 5");

            // Poison -5 and heal +6 on the player; drain 1x2 (DL) heals the player and hits; S doubled hits 2;
            // the frozen enemy's countdown skips a turn.
            Assert.Equal(13, Hero.Health);
            Assert.Equal(12, Enemies[0].Health);
            Assert.Equal(new[] { 2, 1 }, new[] { 0, 2 }.Select(i => ((EnemySpawned)Enemies[i]).AttackCountDown));
            Assert.Contains("label  UI Root/EnemySpawner/Milton/Enemy_Addons(Clone)/HealthBar/Health: 12", Run("show"));
        }

        [Fact]
        public void TheWickBurnsDownAndTheTurnPassesWhenTimeIsUp()
        {
            Enter(9);
            StartRound();
            Run("wait " + (Bc.fMaxTurnTime / 2));
            Assert.InRange(Find<SplinePathMeshBuilder>().ToTF, 0.4f, 0.6f);
            Run("wait " + (Bc.fMaxTurnTime / 2));
            Assert.Equal("TIME'S UP!", Bc.TurnLabel.text);
            Run("wait 4.2");
            Assert.Equal("Their Turn!", Bc.TurnLabel.text);
        }

        [Fact]
        public void OnTheirTurnTheCountdownsTickAndAnEnemyAtZeroSpellsAWordAtThePlayer()
        {
            Enter(9);
            StartRound();
            Deal("CATSXQZE");
            Spell("CATS");
            Run("call BattleController.TargetEnemy3");
            Run("wait 3");
            Assert.Equal("Their Turn!", Bc.TurnLabel.text);
            Run("wait 1");
            Assert.Equal(new[] { 0, 1, 2 }, Enemies.Select(e => ((EnemySpawned)e).AttackCountDown));
            Run("wait 12");

            string word = Bc.GetLastPlayedWord();
            Assert.True(TileSpawner.m_AIDictionary.bCheckWord(word));
            Assert.True(Hero.Health < Hero.MaxHealth);
            Assert.Equal("[000000]ROUND 2", Bc.TurnLabel.text);
        }

        // Each ability's spell, cast by an enemy whose countdown is at zero.
        [Fact]
        public void EnemiesCastTheirSpells()
        {
            Func<char, int> marked = c => Tiles.Count(t => t.tileAnimator.GetBool(c == 'C' ? "ConfuseActive" : "InkActive"));
            Func<int> lost = () => (int)(Hero.MaxHealth - Hero.Health);
            Func<int> points = () => Bc.GetLastPlayedWord().Sum(c => TileSpawner.getCmp().nGetLetterScore(c));
            float time = 0;
            Cast(() => Enemies[0].Info.customData["summonChance"] = "100", () => Assert.Equal("Sweetie", Enemies[1].name), "baker");
            Cast(null, () => Assert.Equal(new[] { "Jiggler", "Jiggler" }, Enemies.Select(e => e.name)), "jiggler");
            Cast(() => Enemies[1].Health = 1, () => Assert.Equal(3.4, Enemies[1].Health, 3), "healer", "tentacle");
            Assert.True(slotsShownDuringCast); // hidden while "Heal!" shows, then back
            Cast(() => Enemies[0].Health = Enemies[1].Health = 1, () => Assert.Equal(10.6 + 3.4, Enemies.Sum(e => e.Health), 3), "superfairy", "tentacle");
            Cast(() => time = Bc.fMaxTurnTime, () => Assert.Equal(time / 2, Bc.fMaxTurnTime), "clock");
            Cast(null, () => Assert.False(Hero.IsAlive), "grimreaper");
            Cast(() => Random.seed = 0, () => Assert.Matches("^[A-Y]$", Find<LetterImmunityLabel>().text), "rolodex");
            Cast(null, () => Assert.Equal(1, marked('C')), "ghost");
            Cast(null, () => Assert.Equal(3, marked('C')), "ghost_queen");
            // With two tiles free of ink, the queen confuses those two and the game goes on.
            Task twoFree = Task.Run(() => Cast(() => Tiles.Take(6).ToList().ForEach(t => t.vActivateInkOnTile()), () => Assert.Equal(2, marked('C')), "ghost_queen"));
            Assert.True(twoFree.Wait(60000), "the confusion never ended");
            Cast(null, () => Assert.Equal(1, marked('I')), "octopus");
            Cast(null, () => Assert.Equal(2, marked('I')), "superoctopus");
            Cast(() => Enemies[0].Health = 1, () => Assert.Equal(Math.Min(12, 1 + lost()), Enemies[0].Health), "bat");
            Cast(null, () => Assert.Equal(2 * points(), lost()), "ghost_red");
        }

        bool slotsShownDuringCast;

        void Cast(System.Action setUp, System.Action check, params string[] enemies)
        {
            Enter(18, enemies);
            StartRound();
            if (setUp != null) setUp();
            CharacterBase caster = Enemies[0];
            ((EnemySpawned)caster).AttackCountDown = 0;
            Bc.StartTurnForCharacter(caster);
            slotsShownDuringCast = false;
            for (int i = 0; i < 150 && !caster.IsTurnComplete(); i++)
            {
                Run("wait 0.1");
                slotsShownDuringCast |= Bc.bAreBoardSlotsVisible;
            }
            check();
        }

        [Fact]
        public void ShufflingSpendsAShuffleAndDealsAgainOrSellsShufflesForCoins()
        {
            Enter(9);
            StartRound();
            Deal("XXXXXXXX");
            Run("click ShuffleTile");
            Run("wait 2");
            Assert.Equal(4, SaveGameData.iShuffles);
            Assert.Equal("4", Bc.ShuffleLabel.text);
            Assert.NotEqual("XXXXXXXX", string.Concat(Tiles.Select(t => t.letter)));

            SaveGameData.iShuffles = 0;
            Run("click ShuffleTile");
            Assert.True(Bc.inBuyShuffles && Commands.FindObject("BuyShuffles").activeSelf);
            Unibiller.CreditBalance("coins", 150);
            Run("click BuyShuffles/Buy5");
            Assert.Equal(5, SaveGameData.iShuffles);
            Assert.Equal(50, Unibiller.GetCurrencyBalance("coins"));
            Assert.Equal("YOU GOT SHUFFLES", Find<AARManager>().CongratsTitleText.text);
            Run("call ShuffleController.Buy10Shuffles");
            Assert.Equal(5, SaveGameData.iShuffles);
            Assert.True(Bc.inGetCoins && Commands.FindObject("GetCoins").activeSelf);
        }

        [Fact]
        public void WinningShowsTheReportSavesTheScoreAndUnlocksTheNextLevel()
        {
            SaveGameData.bBasicPlayerEquipped = false;
            SaveGameData.bSmartPlayerEquipped = true;
            Enter(9, "tentacle");
            StartRound();
            Deal("CATSXQZE");
            Hero.Health = 15;
            Spell("CATS");
            Run("click Tentacle/Enemy_Addons(Clone)/Selection");
            Run("wait 7");

            // Best word 7 (S on a DL slot) scores 500; the smart hero's 15 of 20 counts as (15+5)/(20+5), 800;
            // one round of five par (1000+4)*2+1000.
            Assert.Equal(4308, SaveGameData.LevelScores[9]);
            Assert.Equal(9, SaveGameData.iMaxLevelCompleted);
            Assert.True(PersistentData.bLevelWasJustUnlocked);
            string screen = Run("show");
            Assert.Contains("label  UI Root/ReportCard/Score: 4308", screen);
            Assert.Contains("label  UI Root/ReportCard/Health: 80%", screen);
            Assert.Contains("sprite UI Root/ReportCard/Stars/Star2/Full: star_full", screen);
            Assert.DoesNotContain("Star3/Full", screen);

            Run("click ReportCard/Buttons/Replay");
            Run("wait 1.5");
            Assert.Contains("label  UI Root/TurnLabel: [000000]ROUND 1", Run("show"));
            Run("call AARManager.LoadMap");
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);
        }

        [Fact]
        public void ABestWordOfFourPointsScoresBetweenTheThreeAndFivePointRewards()
        {
            Enter(9, "tentacle");
            StartRound();
            Deal("DENXQZCA");
            Hero.Health = 15;
            Enemies[0].Health = 1;
            Spell("DEN");
            Run("click Tentacle/Enemy_Addons(Clone)/Selection");
            Run("wait 7");

            // Best word 4 scores 200 of the 3808.
            Assert.Equal(4, SaveGameData.m_iBestWordScore);
            Assert.Equal(3808, SaveGameData.LevelScores[9]);
        }

        [Fact]
        public void LosingCostsALifeAndOffersMoreHealthForCoins()
        {
            Enter(9, "tentacle");
            StartRound();
            Deal("CATXQZEE");
            Hero.Health = 1;
            Spell("CAT");
            Run("call BattleController.TargetEnemy1");
            Run("wait 20");
            Assert.Equal(2, SaveGameData.iLives);
            Assert.Contains("label  UI Root/Fail/MoreHealth/Label: MORE HEALTH", Run("show"));

            Run("click Fail/MoreHealth");
            Assert.True(Commands.FindObject("GetCoins").activeSelf);
            SaveGameData.iLives = 0;
            Run("click Fail/Replay");
            Assert.Equal("OUT OF LIVES!", Find<AARManager>().CongratsTitleText.text);

            Unibiller.CreditBalance("coins", PersistentData.iBuyHealthPrice);
            Run("click Fail/MoreHealth");
            Assert.Equal(Hero.MaxHealth / 2, Hero.Health);
            Assert.Equal(1, SaveGameData.iLives);
            Assert.Equal("YOU'RE BACK IN THE GAME!", Find<AARManager>().CongratsTitleText.text);
            Run("wait 1");
            StartRound();
            Assert.Same(Hero, Bc.m_RoundInfo.turnOwner);
        }

        [Fact]
        public void PauseResumesOrCostsALifeToRestartOrQuit()
        {
            Enter(9);
            Run("key Escape");
            Assert.True(Bc.inPause);
            Assert.Contains("label  UI Root/PausePanel/RestartCost: Restarting costs a life", Run("show"));
            Run("click PausePanel/Resume");
            Run("wait 0.5");
            Assert.False(Bc.inPause || Commands.FindObject("PausePanel").activeSelf);

            Assert.Equal("", Run("call BattleController.OnRestartMatch"));
            Run("wait 1.1");
            StartRound();
            Assert.Same(Hero, Bc.m_RoundInfo.turnOwner);

            Run("click PauseButton");
            Run("click PausePanel/Restart");
            Run("wait 1.1");
            Assert.Equal(2, SaveGameData.iLives);
            Assert.False(Bc.inPause);
            Run("wait 1");
            Run("key Escape");
            Run("key Escape");
            Assert.Equal(1, SaveGameData.iLives);
            // The second play of a session goes to the map through an ad.
            Assert.Equal("Ad", Application.loadedLevelName);
            Assert.Equal("NewFrontEnd", PersistentData.szPostAdLevel);
        }

        [Fact]
        public void TheDictionaryMakerWritesAFileWhoseWordsAreAllFound()
        {
            string assets = Path.Combine(DataDir, "Assets"), list = Path.Combine(DataDir, "words.txt");
            Directory.CreateDirectory(Path.Combine(assets, "Resources"));
            List<string> words = new List<string>();
            foreach (char a in "abcdefghijklmnopqrstuvwxyz") foreach (char b in "aeiou") foreach (char c in "bcdlmnprst") words.Add("" + a + b + c + "s");
            File.WriteAllText(list, string.Join(", ", words));
            Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", assets);
            Environment.SetEnvironmentVariable("WORD_LIST", list);
            try
            {
                Scenes.Register();
                Run("load DictionaryMaker");
                Run("wait 0.1");
            }
            finally { Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", null); }
            string made = Path.Combine(AppContext.BaseDirectory, "Resources", "TestDictionary.bytes");
            File.Copy(Path.Combine(assets, "Resources", "NewAIDictionary.bytes"), made, true);
            WordGameDictionary dictionary = new WordGameDictionary();
            dictionary.vLoad("TestDictionary");
            // A file whose entries are not in hash order, as a hash table lists them, is found as well.
            string[] unsorted = words.Take(50).Select(w => w.ToUpper()).OrderByDescending(WordGameDictionary.CWordEntry.HashString).ToArray();
            using (BinaryWriter writer = new BinaryWriter(File.Create(made)))
            {
                writer.Write(WordGameDictionary.kVersion);
                writer.Write(unsorted.Length);
                foreach (string word in unsorted) { writer.Write(WordGameDictionary.CWordEntry.HashString(word)); writer.Write((byte)1); writer.Write(word); }
            }
            WordGameDictionary hashOrdered = new WordGameDictionary();
            hashOrdered.vLoad("TestDictionary");
            File.Delete(made);
            Assert.All(unsorted, w => Assert.True(hashOrdered.bCheckWord(w), w));

            Assert.All(words, w => Assert.True(dictionary.bCheckWord(w.ToUpper()), w));
            Assert.False(dictionary.bCheckWord("ZZZS"));
            Assert.Equal(words.Count, dictionary.GetWordList(4, 4, "").Count);
        }
    }
}
