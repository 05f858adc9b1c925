using Crystal;
using UnityEngine;

namespace Example
{
    /// <summary>Scene Main: the main canvas and its menu, the cameras, the player and the objects the code finds by tag.</summary>
    public static class MainScene
    {
        public static void Build(Prefabs prefabs)
        {
            GameObject canvas = Example.Build.Ui("MainCanvas", tag: "MainCanvas");
            canvas.Add<MainCanvas>();
            Object.Instantiate(prefabs.MainMenu, canvas.transform);

            Camera("MainMenuCamera", "MainCamera", true).Add<MainMenuCamera>();
            Camera("PlayerCamera", "PlayerCamera", false).Add<PlayerCamera>();
            GameObject intro = Camera("IntroCamera", null, false);
            GameObject introAnim = Example.Build.Go("IntroAnim", intro.transform);
            intro.Add<IntroCamera>("Anim", introAnim.Add<Animation>("length", 3f));
            GameObject ko = Camera("KnockoutCamera", "KnockoutCamera", false);
            ko.Add<KnockoutCamera>();
            ko.Add<CaptureAnim>();
            Camera("FoeCamera", null, false).Add<FoeCamera>();

            Object.Instantiate(prefabs.Player);
            Example.Build.Go("Versus", tag: "Versus").Add<PhotonView>().gameObject.Add<Versus>();
            Example.Build.Go("Shop", tag: "Shop").Add<Shop>();
            Example.Build.Go("PrizeMachine", tag: "PrizeMachine").Add<PrizeMachine>("Bgs", new GameObject[0], "Gears", new PropRotateCurve[0], "Confetti", new ParticleSystem[0]);
        }

        static GameObject Camera(string name, string tag, bool enabled)
        {
            GameObject go = Example.Build.Go(name, tag: tag);
            go.Add<Camera>().enabled = enabled;
            go.Add<MobileBloom>();
            return go;
        }
    }
}
