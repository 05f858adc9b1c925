using Crystal;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The prefabs the game instantiates, made once per registration, with blank art.</summary>
    public class Prefabs
    {
        GameObject mainMenu, player;

        public GameObject MainMenu { get { return mainMenu ?? (mainMenu = Build.Prefab("MainMenu", MakeMainMenu)); } }
        public GameObject Player { get { return player ?? (player = Build.Prefab("Player", MakePlayer, ui: false)); } }

        static void MakeMainMenu(GameObject go)
        {
            MainMenu menu = go.Add<MainMenu>();
            Transform t = go.transform;
            GameObject title = Build.Ui("Title", t);
            Build.Text(title.transform, "TxtTitle", "RUNNER");
            Button mode = Build.Button(t, "BtnMode", menu, "ClkMode");
            Image imgMode = Build.Image(mode.transform, "ImgMode");
            LocText locMode = Build.Loc(mode.transform, "TxtMode", "HighScore");
            Button info = Build.Button(t, "BtnInfo", menu, "ClkInfo", label: "i");
            Button promo = Build.Button(t, "BtnPromo", menu, "ClkPromo", label: "promo");
            Text txtPromo = Build.Text(promo.transform, "TxtPromo");
            Build.Button(t, "BtnFanout", menu, "ClkFanout", label: "...");
            GameObject avatarName = Build.Loc(t, "AvatarName", "").gameObject;
            avatarName.Add<AvatarName>();
            Build.Tweens(avatarName, inOnStart: false);
            GameObject avatarCount = Build.Text(t, "AvatarCount").gameObject;
            avatarCount.Add<AvatarCount>();
            Build.Tweens(avatarCount, inOnStart: false);
            menu.Set(
                "TfmTitle", (RectTransform)title.transform,
                "TitleLandY", 300f,
                "TitlePortY", 600f,
                "ImgMode", imgMode,
                "LocMode", locMode,
                "SprEndless", Build.Sprite("ModeEndless"),
                "SprChallenge", Build.Sprite("ModeChallenge"),
                "SprScream", Build.Sprite("ModeScream"),
                "SprVersus", Build.Sprite("ModeVersus"),
                "BtnInfo", info,
                "BtnPromo", promo,
                "TxtPromo", txtPromo);
        }

        /// <summary>The player: a body on layer 10 with a ragdoll rig under it.</summary>
        static void MakePlayer(GameObject go)
        {
            go.tag = "Player";
            go.layer = 10;
            go.Add<Rigidbody>();
            go.Add<BoxCollider>("size", new Vector3(0.6f, 1.8f, 0.6f), "center", new Vector3(0f, 0.9f, 0f));
            go.Add<Animator>();
            GameObject hub = Build.Go(PlayerRagdoll.BoneRoot, go.transform).At(0f, 1f);
            hub.Add<Rigidbody>("isKinematic", true);
            hub.Add<BoxCollider>("size", new Vector3(0.4f, 0.6f, 0.4f));
            GameObject head = Build.Go(PlayerRagdoll.BoneHead, hub.transform).At(0f, 0.5f);
            head.Add<Rigidbody>("isKinematic", true);
            head.Add<SphereCollider>("radius", 0.2f);
            go.Add<PlayerMovement>();
            go.Add<PlayerAudio>();
            go.Add<PlayerShield>();
            go.Add<PlayerRagdoll>();
        }
    }
}
