using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Facebook.MiniJSON;
using Parse;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests : TestGame
    {
        const string Me = "100000000000001"; // stubs/Facebook/profile.json, with three friends

        List<Dictionary<string, object>> Requests()
        {
            string file = Path.Combine(DataDir, "fb_requests.json");
            return ((List<object>)Json.Deserialize(File.ReadAllText(file))).Cast<Dictionary<string, object>>().ToList();
        }

        // What the game logs while a command runs.
        string Logged(string command)
        {
            TextWriter stderr = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try { Run(command); }
            finally { Console.SetError(stderr); }
            return log.ToString();
        }

        // The title (which makes the Parse user), signed in to Facebook or not, then the map.
        void OpenMap(bool login)
        {
            StartGame();
            if (login) Run("call FacebookRemote.LoginClickedFromTitleScreen");
            Run("wait 0.2");
            Run("load NewFrontEnd");
            Run("wait 0.5");
        }

        // Wins level 5 against one tentacle with one word, as it is played: the level from the map, the deal's
        // letters fixed, the word spelled, the enemy tapped; the report follows.
        void WinLevelFive(string word)
        {
            SaveGameData.iMaxLevelCompleted = 4;
            SaveSystem.SaveGame();
            EnterLevel(5, "tentacle");
            Run("click StartButton");
            Run("wait 8");
            Deal(word);
            for (int i = 0; i < word.Length; i++) Run("click " + Tiles[i].name);
            Run("click Tentacle/Enemy_Addons(Clone)/Selection");
            Run("wait 10");
        }

        [Fact]
        public void TitleLoginSignsInAndPaysTheBonusOnce()
        {
            StartGame();
            Run("click UI Root/FacebookLogin");
            Run("wait 0.2");

            Assert.True(FB.IsLoggedIn);
            Assert.Equal(Me, SaveGameData.m_szFacebookID);
            Assert.NotNull(WordGameSocial.myProfile.pic);
            Assert.Equal(50, Coins());
            Assert.DoesNotContain("Log in with Facebook", Run("show"));

            Restart(); // the session is kept
            Run("wait 0.2");
            Assert.True(FB.IsLoggedIn);
            Assert.DoesNotContain("Log in with Facebook", Run("show"));

            // Logged out on the map, then a new start: the login is offered again, the bonus is not.
            Run("load NewFrontEnd");
            Run("wait 0.5");
            Run("click HUD/Settings");
            Run("click Settings/FacebookLogOut");
            Restart();
            Run("wait 0.2");
            string title = Run("show");
            Assert.Contains("Log in with Facebook", title);
            Assert.DoesNotContain("+50 coins", title);
            Run("click UI Root/FacebookLogin");
            Run("wait 0.2");
            Assert.True(FB.IsLoggedIn);
            Assert.Equal(50, Coins());
        }

        [Fact]
        public async Task StartsKeepAnAnonymousParseUserCountingSessionsAndLostLives()
        {
            StartGame();
            Run("wait 0.2");
            ParseUser user = ParseUser.CurrentUser;
            Assert.True(((IDictionary<string, object>)user["authData"]).ContainsKey("anonymous"));
            Assert.Equal(1, user.Get<int>("sessionCount"));
            Assert.Equal(0, user.Get<int>("maxLevelPlayed"));

            Restart();
            Run("wait 0.2");
            Assert.Equal(user.ObjectId, ParseUser.CurrentUser.ObjectId);
            Assert.Equal(2, ParseUser.CurrentUser.Get<int>("sessionCount"));

            SaveGameData.iLastLevelPlayed = 4;
            LivesController.LoseALife();
            ParseObject e = await ParseObject.GetQuery("_Event").WhereEqualTo("name", "LostALife").FirstAsync();
            Assert.Equal("4", ((IDictionary<string, object>)e["dimensions"])["level"]);
        }

        [Fact]
        public async Task FacebookLoginMergesLocalAndOnlineProgress()
        {
            // This Facebook account's online progress: behind in levels, ahead in worlds and on level 3.
            ParseUser online = await ParseFacebookUtils.LogInAsync(Me, "token", DateTime.Now.AddDays(1));
            int[] scores = Enumerable.Repeat(-1, 256).ToArray();
            scores[3] = 500;
            scores[4] = 100;
            online["facebookId"] = Me;
            online["maxLevelPlayed"] = 12;
            online["maxWorldUnlocked"] = 3;
            online["levelScores"] = scores;
            await online.SaveAsync();
            ParseUser.LogOut();
            PersistentData.Reset();
            SaveGameData.iMaxLevelCompleted = 15;
            SaveGameData.LevelScores[3] = 300;
            SaveGameData.LevelScores[4] = 900;
            SaveSystem.SaveGame();

            StartGame();
            Run("wait 0.2");
            Run("call FacebookRemote.LoginClickedFromTitleScreen");
            Run("wait 0.3");

            PersistentData.Reset();
            SaveSystem.LoadGame();
            Assert.Equal(15, SaveGameData.iMaxLevelCompleted);
            Assert.Equal(3, SaveGameData.m_nMaxWorldUnlocked);
            Assert.Equal(500, SaveGameData.LevelScores[3]);
            Assert.Equal(900, SaveGameData.LevelScores[4]);
            await online.FetchAsync();
            Assert.Equal(online.ObjectId, ParseUser.CurrentUser.ObjectId);
            Assert.Equal(15, online.Get<int>("maxLevelPlayed"));
            Assert.Equal(new[] { 500, 900 }, online.Get<IList<int>>("levelScores").Skip(3).Take(2));

            // Local progress ahead of the online one, then a new start while signed in: both keep it.
            SaveGameData.iMaxLevelCompleted = 18;
            SaveSystem.SaveGame();
            Restart();
            Run("wait 0.3");
            Assert.Equal(18, SaveGameData.iMaxLevelCompleted);
            Assert.Equal(900, SaveGameData.LevelScores[4]);
            await online.FetchAsync();
            Assert.Equal(18, online.Get<int>("maxLevelPlayed"));
        }

        [Fact]
        public void AskingFriendsForLivesOrKeysSendsThemAnAppRequest()
        {
            StartGame();
            Run("call FacebookRemote.AskFriendsForLives"); // logs in first
            Run("wait 0.2");
            Run("call FacebookRemote.AskFriendsForKeys");
            Run("load NewFrontEnd");
            Run("wait 0.5");
            Run("call FrontEndUI.TurnOnUnlockWorldScreen");
            Run("click UnlockWorld/Keys"); // UnlockWorld.AskFacebookFriends
            Run("wait 0.1");

            List<Dictionary<string, object>> sent = Requests().Where(r => (string)((Dictionary<string, object>)r["from"])["id"] == Me).ToList();
            Assert.Equal(9, sent.Count); // to each of three friends
            Assert.Equal(new[] { "KeyRequest", "LifeRequest" }, sent.Select(r => (string)r["data"]).Distinct().OrderBy(d => d));
        }

        [Fact]
        public void MailListsRequestsByKindAndHandlesEach()
        {
            OpenMap(true);
            SaveGameData.iLives = 1;
            PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();
            Assert.Contains("HUD/Mail/Badge/Count: 4", Run("show"));
            Run("click HUD/Mail");
            string mail = Run("show");
            foreach (string row in new[] { "LifeRequest(Clone)/Name: Alex Reed", "KeyRequest(Clone)/Name: Bea Stone", "LifeGift(Clone)/Name: Cal Moss", "KeyGift(Clone)/Name: Alex Reed" })
                Assert.Contains("Mail/Grid/" + row, mail);

            Run("click LifeRequest(Clone)/Button");
            Run("click LifeGift(Clone)/Button");
            Run("click KeyGift(Clone)/Button");
            Run("wait 0.2");
            Assert.Equal(2, SaveGameData.iLives);
            Assert.Equal(1, SaveGameData.m_nKeys);
            Dictionary<string, object> sent = Requests().Single(r => (string)r["to"] != Me);
            Assert.Equal(new[] { "LifeGrant", "100000000000002" }, new[] { sent["data"], sent["to"] });
            Assert.Equal(new[] { "KeyRequest" }, Requests().Where(r => (string)r["to"] == Me).Select(r => r["data"]));
            Assert.Contains("HUD/Mail/Badge/Count: 1", Run("show"));

            Run("click Mail/DeleteAll");
            Run("wait 0.2");
            Assert.DoesNotContain(Requests(), r => (string)r["to"] == Me);
            Assert.DoesNotContain("Mail/Badge", Run("show"));
        }

        [Fact]
        public void MapLogsInFromSettingsAndIntroAndShowsFriendsScores()
        {
            PersistentData.Reset();
            SaveGameData.iMaxLevelCompleted = SaveGameData.iLastLevelPlayed = 1;
            SaveGameData.LevelScores[1] = 2500;
            SaveSystem.SaveGame();
            OpenMap(false);
            Run("click HUD/Settings");
            Run("click Settings/FacebookLogin");
            Run("wait 0.5");
            Assert.Equal(50, Coins());
            Assert.NotNull(Find<FrontEndUI>().PlayerPicture.GetComponentInChildren<UITexture>().mainTexture);
            Run("load NewFrontEnd");
            Run("click HUD/Settings");
            Run("click Settings/FacebookLogOut");
            Assert.False(FB.IsLoggedIn);
            Assert.Contains("Settings/FacebookLogin: LOG IN WITH FACEBOOK", Run("show"));

            Run("click Settings/Close");
            Run("click Level1/LevelButton/Button");
            Run("click Intro/FacebookLogin");
            Run("wait 1");
            string intro = Run("show");
            foreach (string row in new[] { "Score1/Name: Alex", "Score1/Score: 3100", "Score1/Stars: facebook_stars_3",
                "Score2/Name: You", "Score2/Score: 2500", "Score3/Name: Bea", "Score3/Score: 2200" })
                Assert.Contains("Intro/FacebookScores/" + row, intro);
            Assert.Equal(50, Coins());
        }

        [Fact]
        public async Task BuyingCoinsListsThePacksAndBillingAnswersUnpaid()
        {
            OpenMap(false);
            Run("click HUD/Coins/Add");
            Assert.Contains("GetCoins/Pack300/BuyButton/CoinLabel: $2.99", Run("show"));

            Run("click Pack300/BuyButton");
            Run("wait 0.5");
            Assert.Equal(0, Coins());
            Assert.False(Find<FrontEndUI>().BlockEverythingCollider.activeSelf);
            Assert.Empty(await ParseObject.GetQuery("Purchase").FindAsync());
            Run("click GetCoins/Close");
            Assert.True(Find<FrontEndUI>().InMap);
        }

        [Fact]
        public void ReportShowsFriendsScoresThenTheAdPaysItsOffer()
        {
            StartGame();
            Run("call FacebookRemote.LoginClickedFromTitleScreen");
            Run("wait 0.2");
            WinLevelFive("QUARTZ");
            string report = Run("show");
            Assert.DoesNotContain("ReportCard/FacebookLogin", report);
            foreach (string row in new[] { "Score1/Name: You", "Score1/Score: " + SaveGameData.LevelScores[5], "Score2/Name: Alex", "Score2/Score: 700" })
                Assert.Contains("ReportCard/FacebookScores/" + row, report);

            Run("click ReportCard/Buttons/Map"); // level 5 and no ad yet: AARManager.ShouldShowAdThisTime
            Run("wait 1.5");
            string screen = Run("show");
            int offer = screen.Contains("+15 coins") ? 15 : screen.Contains("+10 coins") ? 10 : 5;
            Assert.Contains((offer == 15 ? "FIFTEEN" : offer == 10 ? "TEN" : "FIVE") + " coins by watching", screen);
            Run("click Yes");
            Run("wait 1");
            Assert.Equal(50 + offer, Coins());
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);

            Run("load Ad");
            Run("wait 1.5");
            Run("click No");
            Run("wait 0.1");
            Assert.Equal(50 + offer, Coins());
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);

            // No ad gets ready in time: the coins offered are taken back.
            Run("load Ad");
            Run("wait 1.5");
            typeof(UnityEngine.Advertisements.Advertisement).GetProperty("isInitialized").SetValue(null, false);
            Run("click Yes");
            Run("wait 8");
            Assert.Equal(50 + offer, Coins());
            Assert.Equal("NewFrontEnd", Application.loadedLevelName);
        }

        [Fact]
        public void AKeyGiftKeepsTheKeysAtThree()
        {
            OpenMap(true);
            SaveGameData.m_nKeys = 3;
            Run("click HUD/Mail");
            Run("click KeyGift(Clone)/Button");
            Run("wait 0.2");
            Assert.Equal(3, SaveGameData.m_nKeys);
        }

        [Fact]
        public void BattleAndMapGrantAchievementsAndTheScreenShowsThem()
        {
            StartGame();
            Run("wait 0.2");
            SaveGameData.bPlayAdOnce = true;
            WinLevelFive("JACKPOTS");
            Run("click ReportCard/FacebookLogin");
            Run("wait 0.2");
            Assert.Equal(50, Coins());
            Assert.Contains("ReportCard/FacebookScores/Score1/Name: You", Run("show"));
            Run("click ReportCard/Buttons/Map");
            Run("wait 1");
            Unibiller.CreditBalance("coins", 50);
            Run("call FrontEndUI.TurnOnUnlockWorldScreen");
            Run("click UnlockWorld/Skip");

            string shown = Logged("click HUD/Achievements");
            foreach (string granted in new[] { "KNOCK_OUT", "BINGO", "EMBARKED", "CONQUEST" })
                Assert.Contains("Achievement ACHIEVEMENT_ID_" + granted + ": 100%", shown);
            foreach (string progress in new[] { "REMOVER", "DE_INKER", "ERASERATOR", "COLLECTOR", "STAR_CATCHER", "PERFECTIONIST" })
                Assert.Contains("Achievement ACHIEVEMENT_ID_" + progress + ": ", shown);
            Assert.DoesNotContain("LUCKY_SEVEN", shown);
        }

        [Fact]
        public void AdsTestPanelShowsAnAd()
        {
            StartGame();
            Run("load Ad");
            Run("wait 0.1");
            Assert.Contains("gui button: [Show Ad]", Run("show"));
            Assert.Contains("[Log] Finished", Logged("gui Show Ad"));
        }
    }
}
