// The example player's set-up of scene 3, Ad (the rewarded-video offer), with the ads test panel (TestAdsController);
// and the online services' objects the map and the battle hold: Facebook buttons, high scores, mail, coin packs.
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        static void BuildAd()
        {
            GameObject root = Obj("UI Root");
            root.AddComponent<UICamera>();
            Add<SFXPlayer>("SFXPlayer", root).gameObject.AddComponent<AudioSource>();
            Coins coins = Add<Coins>("Coins", root);
            coins.CoinDisplay = Label("CoinDisplay", coins.gameObject);
            ScroodlesAds ads = Add<ScroodlesAds>("Ads", root);
            ads.textDatabase = ads.gameObject.AddComponent<TextDatabase>();
            ads.AdsAnimator = ads.gameObject.AddComponent<Animator>();
            GameObject panel = Obj("AdPanel", root, false);
            ads.AdPanel = panel.transform;
            ads.DescriptionLabel = Label("Description", panel);
            ads.FiveCoinsGameObject = Label("FiveCoins", panel, "+5 coins").gameObject;
            ads.TenCoinsGameObject = Label("TenCoins", panel, "+10 coins").gameObject;
            ads.FifteenCoinsGameObject = Label("FifteenCoins", panel, "+15 coins").gameObject;
            foreach (GameObject offer in new[] { ads.FiveCoinsGameObject, ads.TenCoinsGameObject, ads.FifteenCoinsGameObject }) offer.SetActive(false);
            ads.YesPromptGameObject = Label("YesPrompt", panel, "Watch an ad?").gameObject;
            ads.YesButtonGameObject = MessageButton("Yes", panel, "YES", ads.gameObject, "ShowAd");
            ads.NoButtonGameObject = MessageButton("No", panel, "NO", ads.gameObject, "CancelAd");
            ads.LoadScreen = Label("LoadScreen", root, "LOADING").transform;
            Add<TestAdsController>("TestAds", root);
        }

        // The map's: Facebook log-in and log-out (settings, level intro), friends' scores in the intro, the mail screen
        // and its badge, the achievements button and the coin packs.
        static void AddServices(FrontEndUI ui, GameObject root, GameObject hud, GameObject settings, LevelIntro intro, GameObject box, Coins coins)
        {
            FacebookRemote remote = ui.m_facebookRemote = RemoteParts(Object.FindObjectOfType<FacebookRemote>(), root);
            ui.BlockEverythingCollider = remote.BlockEverythingCollider;
            remote.SettingsFacebookLogin = MessageButton("FacebookLogin", settings, "LOG IN WITH FACEBOOK", remote.gameObject, "LoginClickedFromSettings");
            remote.SettingsFacebookLogOut = MessageButton("FacebookLogOut", settings, "LOG OUT OF FACEBOOK", remote.gameObject, "LogOutFromSettings");
            remote.SettingsFacebookLoginCoinBonus = Label("FacebookBonus", settings, "+50 COINS").gameObject;
            remote.LevelIntroFacebookLogin = intro.FacebookLogin = MessageButton("FacebookLogin", box, "LOG IN WITH FACEBOOK", remote.gameObject, "LoginClickedLevelIntro");
            remote.LevelIntroFacebookLoginCoinBonus = intro.FacebookLoginCoinBonus = Label("FacebookBonus", box, "+50 COINS").gameObject;
            remote.m_highScoreList = intro.li = HighScores(box);
            remote.LevelIntroFacebookProfiles = intro.FacebookProfiles = intro.li.gameObject;

            ui.pan_Mail = Obj("Mail", root, false);
            MailScreen mail = ui.pan_Mail.AddComponent<MailScreen>();
            mail.myGrid = Add<UIGrid>("Grid", ui.pan_Mail);
            mail.myScrollView = ui.pan_Mail.AddComponent<UIScrollView>();
            mail.SendLifePrefab = MailRow("LifeRequest", "SEND A LIFE", "SendLife");
            mail.AcceptLifePrefab = MailRow("LifeGift", "ACCEPT THE LIFE", "AcceptLife");
            mail.SendKeyPrefab = MailRow("KeyRequest", "SEND A KEY", "SendKey");
            mail.AcceptKeyPrefab = MailRow("KeyGift", "ACCEPT THE KEY", "AcceptKey");
            MessageButton("DeleteAll", ui.pan_Mail, "DELETE ALL", ui.gameObject, "DeleteRequests");
            MessageButton("Close", ui.pan_Mail, "X", ui.gameObject, "ExitMailScreen");
            ShowFacebookMailCount badge = MessageButton("Mail", hud, "MAIL", ui.gameObject, "EnterMailScreen").AddComponent<ShowFacebookMailCount>();
            badge.background = Sprite("Badge", badge.gameObject, "mail_badge");
            badge.lblCount = Label("Count", badge.background.gameObject);
            badge.background.gameObject.SetActive(false);
            MessageButton("Achievements", hud, "ACHIEVEMENTS", ui.gameObject, "BringUpAchievementsScreen");
            CoinPacks(coins.pan_GetCoins.gameObject, ui.BlockEverythingCollider);
        }

        // The battle's: the report's Facebook log-in and friends' scores, and the coin packs.
        static void AddBattleServices(AARManager aar, GameObject ui, GameObject report, Coins coins)
        {
            FacebookRemote remote = aar.m_facebookRemote = RemoteParts(Add<FacebookRemote>("FacebookRemote", ui), ui);
            remote.AARFacebookLogin = MessageButton("FacebookLogin", report, "LOG IN WITH FACEBOOK", remote.gameObject, "LoginClickedFromAAR");
            remote.AARFacebookScores = HighScores(report).gameObject;
            CoinPacks(coins.pan_GetCoins.gameObject, remote.BlockEverythingCollider);
        }

        // A scene's FacebookRemote: its input blocker and its loading-scores panel.
        static FacebookRemote RemoteParts(FacebookRemote remote, GameObject root)
        {
            remote.BlockEverythingCollider = Obj("Blocker", root, false);
            remote.LoadingScoresPanel = Obj("LoadingScores", root, false);
            remote.LoadingScoresTitle = Label("Title", remote.LoadingScoresPanel);
            remote.LoadingScoresText = Label("Text", remote.LoadingScoresPanel);
            return remote;
        }

        // Four rows of friends' scores for a level: name, score, stars, picture.
        static HighScoresList HighScores(GameObject parent)
        {
            HighScoresList list = Add<HighScoresList>("FacebookScores", parent);
            list.scores = new ScoreInfo[4];
            for (int i = 0; i < list.scores.Length; i++)
            {
                ScoreInfo row = list.scores[i] = Add<ScoreInfo>("Score" + (i + 1), list.gameObject);
                row.FacebookName = Label("Name", row.gameObject);
                row.FacebookScoreLabel = Label("Score", row.gameObject);
                Sprite("Stars", row.gameObject).gameObject.AddComponent<FacebookStars>();
                row.FacebookPhoto = Add<UITexture>("Picture", row.gameObject);
            }
            return list;
        }

        // A mail row (a prefab): the friend's name and picture, and the button that answers the request.
        static GameObject MailRow(string name, string text, string method)
        {
            GameObject row = Obj(name);
            GiftPrefab gift = row.AddComponent<GiftPrefab>();
            gift.fbName = Label("Name", row);
            gift.fbPicture = Add<UITexture>("Picture", row);
            MessageButton("Button", row, text, row, method);
            Engine.RegisterPrefab("Mail/" + name, row);
            return row;
        }

        // The get-coins panel's coin packs: BuyCoins gives each its item and price; its BUY button starts the purchase.
        static void CoinPacks(GameObject panel, GameObject blocker)
        {
            panel.AddComponent<BuyCoins>().BlockEverythingCollider = blocker;
            foreach (int n in new[] { 100, 300, 600, 1500, 4000 })
            {
                BuyCoinsButton pack = Add<BuyCoinsButton>("Pack" + n, panel);
                pack.BlockEverythingCollider = blocker;
                Label("CoinNumberLabel", pack.gameObject, n + " COINS");
                Label("CoinLabel", MessageButton("BuyButton", pack.gameObject, "", null, null), "BUY");
            }
        }

        // A label that calls target's method when clicked (NGUI's UIButtonMessage).
        static GameObject MessageButton(string name, GameObject parent, string text, GameObject target, string method)
        {
            UIButtonMessage button = Label(name, parent, text).gameObject.AddComponent<UIButtonMessage>();
            button.target = target;
            button.functionName = method;
            return button.gameObject;
        }
    }
}
