/*
 * Registers a builder for each of four scenes with the engine and builds the Logos scene. That
 * scene is a logo prefab, plus a canvas whose LogosMenu shows the two logo sprites in order, plus
 * a loading menu set to load Main.
 */
using Crystal;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The scenes the editor would hold, registered by name: Logos first, then Main.</summary>
    public static class Scenes
    {
        public const string Logos = "Logos";
        public const string Main = "Main";

        public static void Register()
        {
            // Both the Main and the Services lambdas capture this one instance, so the two scenes
            // use the same Prefabs.
            var prefabs = new Prefabs();
            Engine.RegisterScene(Logos, BuildLogos);
            Engine.RegisterScene(Main, () => MainScene.Build(prefabs));
            Engine.RegisterScene(ServicesScene.Name, () => ServicesScene.Build(prefabs));
            Engine.RegisterScene(DemoScene.Name, DemoScene.Build);
        }

        /// <summary>Two blank logos, each tapped away or faded out, then the loading text and Main.</summary>
        static void BuildLogos()
        {
            GameObject logo = Build.Prefab("Logo", go =>
            {
                go.Add<Image>();
                go.Add<Button>();
                Build.Tweens(go, 0.5f, 0.5f, outAfterIn: true)
                    .Set("OutAlpha", Tw.Alpha(1f, 0f, 0.5f, 1f));
                Build.Image(go.transform, "Image");
            });
            GameObject canvas = Build.Ui("LogosCanvas");
            GameObject loading = Build.Go("Loading");
            // The loading menu's LoadLevel field holds the Main scene's name, and LogosMenu
            // reaches that menu through MnuLoading.
            LoadingMenu mnuLoading = loading.Add<LoadingMenu>("LoadLevel", Main);
            GameObject txtLoading = Build.Loc(canvas.transform, "TxtLoading", "Loading").gameObject;
            canvas.Add<LogosMenu>(
                "MnuLoading", mnuLoading,
                "PfbLogo", logo,
                "SprLogos", new[] { Build.Sprite("LogoStudio"), Build.Sprite("LogoGame") },
                "TxtLoading", txtLoading);
        }
    }
}
