// The example player's scene set-ups: each builds the objects and components a scene of the game holds, as
// far as its scripts look them up (by name, type, child name or field). Slots left empty are filled by the engine.
using System;
using UnityEngine;

namespace ExamplePlayer
{
    public static partial class Scenes
    {
        // By build index: 0 the title scene, 1 NewFrontEnd, 2 Level_Dynamic, 3 Ad.
        public static readonly string[] Names = { "Title", "NewFrontEnd", "Level_Dynamic", "Ad" };

        public static void Register()
        {
            Engine.RegisterScene(Names[0], BuildTitle);
            Engine.RegisterScene(Names[1], BuildFrontEnd);
            Engine.RegisterScene(Names[2], BuildBattle);
            Engine.RegisterScene(Names[3], BuildAd);
            Engine.RegisterScene("DictionaryMaker", BuildDictionaryMaker);
        }

        // Starts the game: scene 0 and its first frame, as the engine does.
        public static void Start()
        {
            Register();
            Engine.LoadNow(Names[0]);
            Engine.Step();
        }

        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.SetActive(active);
            return go;
        }
        public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }
        public static UILabel Label(string name, GameObject parent, string text = "")
        {
            UILabel label = Add<UILabel>(name, parent);
            label.text = text;
            return label;
        }
        public static UISprite Sprite(string name, GameObject parent, string spriteName = null)
        {
            UISprite sprite = Add<UISprite>(name, parent);
            sprite.spriteName = spriteName;
            return sprite;
        }

        static void BuildTitle()
        {
            GameObject root = Obj("UI Root");
            root.AddComponent<UICamera>();
            FacebookRemote remote = RemoteParts(Add<FacebookRemote>("FacebookRemote", root), root);
            remote.TitleScreenFacebookElement1 = Button("FacebookLogin", root, remote, "LoginClickedFromTitleScreen", "Log in with Facebook");
            // The bonus's icon and text start hidden: the title shows them while the bonus is unclaimed.
            remote.TitleScreenFacebookElement2 = Sprite("FacebookIcon", root, "facebook_button").gameObject;
            remote.TitleScreenFacebookElement2.SetActive(false);
            remote.TitleScreenCoinBonusElement = Label("CoinBonus", root, "+50 coins").gameObject;
            remote.TitleScreenCoinBonusElement.SetActive(false);
            TitleScreen title = Add<TitleScreen>("TitleScreen", root);
            title.TapGuyAnimator = Button("Guy", root, title, "TapGuy").AddComponent<Animator>();
            title.Snare = title.TapGuyAnimator.gameObject.AddComponent<AudioSource>();
            title.m_FacebookRemote = remote;
            Button("StartButton", root, title, "StartButton", "START");
        }
    }
}
