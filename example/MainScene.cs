/*
 * Builds the Main scene: a canvas holding the gradient, the debug overlay and a MainCanvas whose
 * menu prefab fields are filled from Prefabs, four cameras, the player, the menu scenery, the
 * level stream, music, the scream, the versus setup, the shop and the prize machine. Each menu
 * prefab is built the first time the Prefabs indexer is asked for it.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Scene Main: the main canvas with its menus, the cameras, the player, the starting area and
    /// the level, the music, the prize machine and the objects the code finds by tag.
    /// </summary>
    public static class MainScene
    {
        /// <summary>
        /// Each name is both a key of Prefabs and, after the prefix "Pfb", a field of MainCanvas:
        /// "PauseMenu" fills PfbPauseMenu. A name with no case in Prefabs.Make throws
        /// ArgumentException.
        /// </summary>
        static readonly string[] Menus =
        {
            "MainMenu", "ModeMenu", "OptionsMenu", "LanguageMenu", "StatsMenu", "Debug3dTouchMenu", "ModalMsgMenu", "WaitMenu",
            "PromoMenu", "QuitMenu", "PauseMenu", "PlayLoad", "GameMenu", "Tutorial", "IntroMenu", "KnockoutMenu", "ReviveMenu",
            "GameOverMenu", "PrizeMenu", "ShareMenu", "ChallengeMenu", "FeedbackMenu"
        };

        public static void Build(Prefabs prefabs)
        {
            // Registration comes first, before World.Player, World.StartingArea and World.Curve
            // are used below.
            World.Register();
            GameObject canvas = Ui("MainCanvas", tag: "MainCanvas");
            GameObject gradient = Image(canvas.transform, "Gradient", Sprite("Gradient")).gameObject;
            // The gradient's tweens do not run on start.
            Tweens(gradient, inOnStart: false);
            gradient.Add<MainGradient>();
            MainCanvas main = canvas.Add<MainCanvas>();
            foreach (string menu in Menus) main.Set("Pfb" + menu, prefabs[menu]);
            GameObject debug = Ui("Debug", canvas.transform);
            debug.Add<DebugShower>();

            // Only the menu camera starts enabled and has the AudioListener; the other cameras
            // start disabled.
            GameObject menuCam = Camera("MainMenuCamera", "MainCamera", true);
            menuCam.Add<AudioListener>();
            menuCam.Add<MainMenuCamera>();
            Camera("PlayerCamera", "PlayerCamera", false).Add<PlayerCamera>();
            GameObject ko = Camera("KnockoutCamera", "KnockoutCamera", false);
            ko.Add<CaptureAnim>("Count", 20);
            ko.Add<KnockoutCamera>();
            Camera("FoeCamera", null, false).Add<FoeCamera>();

            // The player is created from the World prefab at x = -3.
            Object.Instantiate(World.Player(), new Vector3(-3f, 0f, 0f), Quaternion.identity);
            GameObject scenery = Go("MenuScenery");
            // The ground is on the terrain layer. Its box has a centre at -0.5 and a height of 1,
            // so it spans y from -1 to 0 and its top lies at y = 0, 20 units along x and 6 along
            // z.
            Go("Ground", scenery.transform, layer: (int)LayerIds.Terrain).Add<BoxCollider>("center", new Vector3(0f, -0.5f, 0f), "size", new Vector3(20f, 1f, 6f));
            Go("StartingArea").Add<StartingArea>("MainOnly", new[] { scenery }, "PfbStartingArea", World.StartingArea());
            Go("Level").Add<LevelStream>();
            GameObject music = Go("Music");
            // A 60-second theme that loops but does not start on its own.
            music.Add<AudioSource>("clip", Clip("Theme", 60f), "loop", true, "playOnAwake", false);
            music.Add<AudioNode>("Cat", AudCat.Music);
            Go("Scream").Add<Scream>();
            VersusPrefabs.Build(main);
            Go("Shop", tag: "Shop").Add<Shop>();
            PrizeMachine();
        }

        /// <summary>
        /// Every camera made here also gets MobileBloom; with a null tag, Place leaves the default
        /// tag.
        /// </summary>
        public static GameObject Camera(string name, string tag, bool enabled)
        {
            GameObject go = Go(name, tag: tag);
            go.Add<Camera>().enabled = enabled;
            go.Add<MobileBloom>();
            return go;
        }

        /// <summary>The prize machine off to the side, with its smasher, gears, chest and camera.</summary>
        static void PrizeMachine()
        {
            GameObject go = Go("PrizeMachine", tag: "PrizeMachine").At(0f, 0f, 50f);
            Transform t = go.transform;
            // Each call makes a new child gear with the shared curve, a 0.75 s loop, no play on
            // start and an offset of (0, 0, 90).
            PropRotateCurve Gear(string name) => Go(name, t).Add<PropRotateCurve>("Curve", World.Curve, "LoopTime", 0.75f, "PlayOnStart", false, "Offset", new Vector3(0f, 0f, 90f));
            GameObject cam = Camera("PrizeCamera", null, false);
            cam.GetComponent<Camera>().depth = 2f;
            // Local values stay relative to the machine, so the camera at local (0, 2, -6) sits at
            // world (0, 2, 44) under the machine at (0, 0, 50).
            cam.transform.SetParent(t, false);
            cam.transform.localPosition = new Vector3(0f, 2f, -6f);
            PrizeCamera prizeCam = cam.Add<PrizeCamera>("ZoomTarget", Go("ZoomTarget", t).At(0f, 1.5f, -3f).transform);
            GameObject chest = Go("Chest", t);
            chest.Add<Animator>();
            GameObject smasher = Go("AudSmasher", t);
            smasher.Add<AudioSource>("clip", Clip("Smash"), "playOnAwake", false);
            // The smasher is one more Gear object, and its sound is a separate child whose
            // AudioNode is in the Sfx category and does not play on start.
            go.Add<PrizeMachine>("PrizeSmasher", Gear("Smasher"), "Gears", new[] { Gear("Gear1"), Gear("Gear2") }, "AnmChest", chest.GetComponent<Animator>(),
                "Bgs", new[] { Go("Backdrop", t) }, "TfmSpawn", Go("Spawn", t).At(0f, 1f).transform, "SpawnCurve", World.Curve,
                "Confetti", new[] { Go("Confetti", t).Add<ParticleSystem>("playOnAwake", false) }, "Cam", prizeCam,
                "AudSmasher", smasher.Add<AudioNode>("Cat", AudCat.Sfx, "PlayOnStart", false));
        }
    }
}
