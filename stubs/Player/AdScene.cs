// The example player's set-up of scene 3, Ad (the rewarded-video offer), with the ads test panel (TestAdsController).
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
            ads.YesButtonGameObject = AdButton("Yes", panel, "YES", ads.gameObject, "ShowAd");
            ads.NoButtonGameObject = AdButton("No", panel, "NO", ads.gameObject, "CancelAd");
            ads.LoadScreen = Label("LoadScreen", root, "LOADING").transform;
            Add<TestAdsController>("TestAds", root);
        }

        // A label that calls target's method when clicked (NGUI's UIButtonMessage).
        static GameObject AdButton(string name, GameObject parent, string text, GameObject target, string method)
        {
            UIButtonMessage button = Label(name, parent, text).gameObject.AddComponent<UIButtonMessage>();
            button.target = target;
            button.functionName = method;
            return button.gameObject;
        }
    }
}
