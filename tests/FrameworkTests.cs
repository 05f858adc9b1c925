using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ArabicSupport;
using Crystal;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Img = SixLabors.ImageSharp.Image;

namespace Tests
{
    /// <summary>The framework's demo components in scene Demo, then the rules they rest on.</summary>
    public sealed class FrameworkTests : IDisposable
    {
        public void Dispose()
        {
            LogWrap.DbgCrystal = LogWrap.DbgCapture = false;
            ServerTime.UseTcp = false;
        }

        /// <summary>
        /// Desktop Linux is the default platform. The utilities test also starts on Android to
        /// compare what the scene shows.
        /// </summary>
        static Play Demo(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            var play = new Play(platform);
            play.Do("scene " + DemoScene.Name, "wait 1");
            // The server time arrives on a worker thread; its log line follows within moments.
            var demo = Engine.Find<ServerTimeDemo>();
            // SpinWait is used instead of Play.Until because the value arrives from a thread, not
            // through frames. The ten-second cap fails the test instead of hanging it.
            Assert.True(SpinWait.SpinUntil(() => ServerTime.IsValid((DateTime)Engine.GetField(demo, "SVT")), 10000));
            Thread.Sleep(100);
            return play;
        }

        /// <summary>
        /// Returns null when no object has the name, so a missing object surfaces in the caller
        /// when its component is read.
        /// </summary>
        static GameObject Obj(string name) { return Engine.Objects.FirstOrDefault(g => g.name == name); }

        #region Demo components
        [Fact]
        public void TweensOpenLoopAndCloseThePopupWithTheirSoundsAndOutEvent()
        {
            using (Play play = Demo())
            {
                CanvasGroup popup = Obj("Popup").GetComponent<CanvasGroup>();
                // The popup's in-tween has already finished during the scene's first second.
                Assert.Equal(1f, popup.alpha);
                Assert.Contains("Popup plays SfxOpen", play.Log.ToString());
                play.Do("call TweenCollection.RunTweenLoops", "wait 0.25");
                Color32 first = Obj("TxtPopup").GetComponent<Text>().color;
                play.Do("wait 0.25");
                // Two colour samples 0.25 s apart must differ while the loop tween runs.
                Assert.NotEqual(first, (Color32)Obj("TxtPopup").GetComponent<Text>().color);
                play.Do("call TweenCollection.RunTweenOuts", "wait 0.1");
                // The out-tweens take longer than 0.1 s, so the popup is still active here and
                // inactive by 0.6 s.
                Assert.True(popup.gameObject.activeSelf);
                play.Do("wait 0.5");
                Assert.False(popup.gameObject.activeSelf);
                Assert.Contains("Popup plays SfxClose", play.Log.ToString());

                Assert.DoesNotContain("TxtFps", play.Screen());
                // Key O toggles the FPS readout, on here and off again below.
                play.Do("wait 1", "key O", "wait 0.5");
                Assert.Contains("TxtFps: \"FPS: 60.0\"", play.Screen());
                play.Do("key O", "wait 0.5");
                Assert.DoesNotContain("TxtFps", play.Screen());
            }
        }

        [Fact]
        public void PropsRotateScaleMoveAndCycleTheirMaterials()
        {
            using (Play play = Demo())
            {
                // Each prop is only checked for having left its rest value after the first second,
                // not for an exact amount.
                Assert.NotEqual(Quaternion.identity, Obj("PropRotate").transform.localRotation);
                Assert.NotEqual(Quaternion.identity, Obj("PropRotateCurve").transform.localRotation);
                Assert.True(Obj("PropScale").transform.localScale.x > 1.1f);
                Assert.True(Obj("PropTranslate").transform.localPosition.y > 0.1f);
                Assert.NotEqual(Color.white, Obj("PropColor").GetComponent<Renderer>().materials[0].color);
                Assert.NotEqual(Vector2.zero, Obj("PropScroll").GetComponent<Renderer>().materials[0].mainTextureOffset);
            }
        }

        [Fact]
        public void LocDemoCyclesLanguagesWithLevelVariablesAndAStaticText()
        {
            using (Play play = Demo())
            {
                string s = play.Screen();
                Assert.Contains("TxtLevel: \"Level 1\"", s);
                Assert.Contains("TxtLanguage: \"Language: English\"", s);
                // This switches to Arabic and raises the level to 2. Arabic lines are compared in
                // ArabicFixer's shaped form, which is what the Text shows.
                play.Do("call LocDemo.BtnLang", "call LocDemo.BtnLevelInc");
                s = play.Screen();
                Assert.Contains("TxtLevel: \"2 " + ArabicFixer.Fix("المستوى", false, false) + "\"", s);
                Assert.Contains("TxtLanguage: \"" + ArabicFixer.Fix("اللغة: العربية", false, false) + "\"", s);
                // The static text keeps its English wording across the language switch.
                Assert.Contains("TxtStatic: \"Language: English\"", s);
                Assert.Equal(Language.arSA, Loc.GetLanguage());
                play.Do("call LocDemo.BtnLang", "call LocDemo.BtnLevelInc", "call LocDemo.BtnLevelInc");
                // Back in English, two more increments replace the level number with the win
                // message.
                Assert.Contains("TxtLevel: \"You win!\"", play.Screen());
            }
        }

        [Fact]
        public void ArabicDemoShowsRawShapedAndFileText()
        {
            // Screen prints line breaks as escaped \n, hence the doubled backslashes. The middle
            // line is the shaped presentation form.
            using (Play play = Demo())
                Assert.Contains("مرحبا بالعالم\\n\\nWill appear correctly as:\\nﻢﻟﺎﻌﻟﺎﺑ ﺎﺒﺣﺮﻣ\\n\\nFrom XML:\\nمرحبا بالعالم", play.Screen());
        }

        [Fact]
        public void CapturesWritePngsAGifAndChromaKeyedPngs()
        {
            using (Play play = Demo())
            {
                // Key C writes both a camera capture and a screen capture, each as wide as the
                // screen.
                play.Do("key C");
                foreach (string f in new[] { "Cap0.png", "Screen0.png" })
                    Assert.Equal(UnityEngine.Screen.width, Img.Identify(Path.Combine(play.DataDir, f)).Width);

                var anim = Engine.Find<CaptureAnim>();
                play.Do("call CaptureAnim.SaveToGif", "wait 0.1");
                // SaveToGif before any frames are captured starts no rendering.
                Assert.False(anim.IsRendering);
                play.Do("call CaptureAnim.Activate");
                Assert.True(play.Until(() => !anim.IsCapturing));
                play.Do("call CaptureAnim.SaveToGif", "wait 0.1");
                // The GIF renders off the main thread, so the wait uses wall-clock time, up to 30
                // s, until a path is set and rendering stops.
                Assert.True(SpinWait.SpinUntil(() => anim.FilePath != null && !anim.IsRendering, 30000));
                using (var gif = Img.Load(Path.Combine(play.DataDir, "Cap.gif")))
                    Assert.Equal(10, gif.Frames.Count);

                play.Do("call ChromaKey.Activate");
                using (var png = Img.Load<SixLabors.ImageSharp.PixelFormats.Rgba32>(Path.Combine(play.DataDir, "Thumbs", "Thumb.png")))
                {
                    // The chroma-keyed thumbnail is checked at two sample pixels: one keyed to
                    // fully transparent, one kept with its red channel intact.
                    Assert.Equal(0, png[0, 7].A);
                    Assert.Equal(200, png[1, 7].R);
                }
            }
        }

        [Fact]
        public void UtilitiesInTheDemoScene()
        {
            using (Play play = Demo(RuntimePlatform.Android))
            {
                string s = play.Screen();
                Assert.DoesNotContain("TxtDesktop", s);
                // On Android the desktop-only text is absent, and the timer reading starts at 1.0.
                Assert.Contains("TxtTimer: \"1.0", s);
                Assert.Contains("Burst", s);
                Vector3 decal = Obj("Decal(Clone)").transform.position;
                // Compared to three decimal places.
                Assert.Equal(0.101f, decal.y, 3);
                new GameObject("Wall").At(5f, 2f).AddComponent<BoxCollider>();
                // A scripted decal is cast along +x from x = 0 toward the wall at x = 5, at the
                // same height, with a 90° rotation offset.
                new GameObject("WallSource").At(0f, 2f).Add<SimpleDecal>("PfbDecal", new GameObject("WallDecal"), "WorldSpace", true, "RayDirection", Vector3.right,
                    "Mask", (LayerMask)(-1), "RotOffset", 90f, "ActivationType", SimpleDecal.Activation.Scripted).Activate();
                // The decal's up vector ends up pointing along −x, back toward the source, checked
                // to three decimals.
                Assert.Equal(-1f, Obj("WallDecal(Clone)").transform.up.x, 3);
                play.Do("wait 1");
                // The burst text is gone one second later.
                Assert.DoesNotContain("Burst", play.Screen());
                play.Do("call LoadLevel.LoadAsync", "wait 1");
                Assert.Equal(Scenes.Main, Engine.SceneName);
                // After the asynchronous load into Main, the object marked to be kept survives the
                // scene change.
                Assert.Contains("Kept: \"Kept across scenes\"", play.Screen());
            }
            using (Play play = Demo())
                Assert.Contains("TxtDesktop", play.Screen());
        }

        [Fact]
        public void XInputDemoShowsHeldPositionsAndVelocity()
        {
            using (Play play = Demo())
            {
                play.Do("touch down 100 200", "wait 0.05");
                Assert.Contains("Positions in pixels: (100, 200)\\nPositions in screen percent: (0.156, 0.556)", play.Screen());
                play.Do("touch down 300 200", "wait 0.01");
                string screen = play.Screen();
                // The second touch is 200 pixels to the right of the first and is read after a
                // single short wait.
                Assert.Contains("Pixel velocity = 200.000", screen);
                // The time-scaled and raw percent deltas agree at 0.312.
                Assert.Contains("In Pct (Time-scaled delta) = 0.312\\n  In Pct (Raw delta) = 0.312", screen);
            }
        }

        [Fact]
        public void DebugVolLogsColliderVolumes()
        {
            using (Play play = Demo())
            {
                // A 1×2×3 box with lossy scale 2 on each axis gives 6 × 8 = 48.
                Assert.Contains("Box collider size = (1.0, 2.0, 3.0), lossy scale = (2.0, 2.0, 2.0), vol = 48.000", play.Log.ToString());
                Assert.Contains("vol = 4.189", play.Log.ToString());
            }
        }
        #endregion

        #region Rules
        [Fact]
        public void TweenGroupsEndAndTheOutEventFiresOnceAfterTheLongestOut()
        {
            using (new Play())
            {
                GameObject go = null;
                TweenCollection twn = null;
                // The in-tween moves for 0.5 s after a 0.2 s delay. The out-tween scales for 0.4
                // s, and the rotation loop lasts 0.25 s with LoopLimit 2.
                Engine.RegisterScene("Tween", () => twn = Build.Tweens(go = Build.Ui("Panel"), 0.5f, 0.2f, inOnStart: false).Set(
                    "InPos", Tw.Pos(new Vector3(-10f, 0f), Vector3.zero, 0.5f, 0.2f),
                    "OutScale", Tw.Scale(Vector3.one, Vector3.zero, 0.4f),
                    "LoopRot", Tw.Rot(Vector3.zero, new Vector3(0f, 0f, 90f), 0.25f), "LoopLimit", 2));
                Engine.LoadScene("Tween");
                int outs = 0;
                twn.OutEvent.AddListener(() => outs++);
                Engine.Step();
                // The longest in-time is the in-tween's delay plus its duration: 0.2 + 0.5 = 0.7.
                Assert.Equal(0.7f, twn.GetMaxInTime(), 3);
                twn.RunTweenIns();
                // At 0.3 s the move is 0.1 s past its delay, so x lies strictly between −10 and 0.
                Engine.Run(0.3f);
                twn.RunTweenOuts();
                float x = ((RectTransform)go.transform).anchoredPosition.x;
                Engine.Run(0.3f);
                Assert.Equal(0, outs);
                Assert.InRange(x, -9.9f, -0.1f);
                // Starting the outs halts the in-tween: x is unchanged 0.3 s later, and the out
                // event has not fired yet.
                Assert.Equal(x, ((RectTransform)go.transform).anchoredPosition.x);
                Engine.Run(0.2f);
                // By 0.5 s after RunTweenOuts the event has fired exactly once, with scale and
                // alpha both at zero.
                Assert.Equal(1, outs);
                Assert.Equal(Vector3.zero, go.transform.localScale);
                Assert.Equal(0f, go.GetComponent<CanvasGroup>().alpha);

                twn.RunTweenLoops();
                Engine.Run(0.1f);
                twn.RunTweenLoops();
                Engine.Run(0.6f);
                // Two 0.25 s loops fit inside the 0.6 s after the second call, leaving the
                // rotation at 90°.
                Assert.Equal(90f, go.transform.localRotation.eulerAngles.z, 1);
                twn.RunTweenLoops();
                Engine.Run(0.1f);
                twn.StopTweenLoops();
                float z = go.transform.localRotation.eulerAngles.z;
                Engine.Run(0.2f);
                // StopTweenLoops freezes the rotation where it is.
                Assert.Equal(z, go.transform.localRotation.eulerAngles.z);
                // Loops never fire the out event.
                Assert.Equal(1, outs);
            }
        }

        [Fact]
        public void LocFallsBackToTheKeyFillsVariablesSwitchesAndShapesRightToLeft()
        {
            using (var play = new Play())
            {
                // A missing key comes back as the key itself, with an error logged.
                Assert.Equal("NoSuchKey", Loc.Get("NoSuchKey"));
                Assert.Contains("[error] Missing localisation key NoSuchKey", play.Log.ToString());
                LocText txt = Build.Text(null, "Txt").gameObject.Add<LocText>();
                // The three values fill the hour, minute and second slots of the QNext text.
                txt.SetKeyVars("QNext", 1, 2, 3);
                Assert.Equal("Next quest in 1h 2m 3s", txt.GetComponent<Text>().text);
                int changes = 0;
                Action count = () => changes++;
                Loc.OnLanguageChange += count;
                Loc.SetLanguage(Language.arSA);
                // The handler is removed before the assertions; it has counted exactly one change.
                Loc.OnLanguageChange -= count;
                Assert.Equal(1, changes);
                // An existing LocText is re-rendered in the new language without being set again.
                Assert.Equal("المهمة التالية بعد 1س 2د 3ث", txt.GetComponent<Text>().text);
                txt.SupportRightToLeft(true);
                txt.SetKey("SignIn");
                // With right-to-left support on, the text is shaped through ArabicFixer, while
                // GetKey still returns the raw key.
                Assert.Equal(ArabicFixer.Fix("تسجيل الدخول", false, false), txt.GetComponent<Text>().text);
                Assert.Equal("SignIn", txt.GetKey());
                Engine.DataPath = play.DataDir;
                Assert.Equal(Language.arSA, Loc.GetLanguage());
            }
        }

        [Fact]
        public void CryptoRoundTripsEachTypeAndReadsBadInputAsDefaults()
        {
            using (var play = new Play())
            {
                Assert.Equal(-13, Crypto.DecryptInt32(Crypto.EncryptInt32(-13)));
                Assert.Equal(13.333f, Crypto.DecryptFloat(Crypto.EncryptFloat(13.333f)));
                Assert.Equal("Special Potion++", Crypto.DecryptString(Crypto.EncryptString("Special Potion++")));
                var bits = new BitArray(new[] { true, false, true, true, false, false, false, true });
                // Eight bits survive the round trip in order, printed as "10110001".
                Assert.Equal("10110001", Util.BitArrayToString(Crypto.DecryptBitArray(Crypto.EncryptBitArray(bits), 8)));
                // Null, empty and non-Base64 input all read as defaults: no bytes, 0, an empty
                // string, and a bit array of the requested 8 bits.
                foreach (string bad in new[] { null, "", "NotBase64" })
                {
                    Assert.Empty(Util.StringToBytes(bad));
                    Assert.Equal(0, Crypto.DecryptInt32(bad));
                    Assert.Equal(string.Empty, Crypto.DecryptString(bad));
                    Assert.Equal(8, Crypto.DecryptBitArray(bad, 8).Length);
                }
                // A fixed encoded string likewise reads as 0 and as a bit array of the requested
                // length.
                Assert.Equal(0f, Crypto.DecryptFloat("Ih8C5IjX0M+p1LBLBOgPNA=="));
                Assert.Equal(8, Crypto.DecryptBitArray("Ih8C5IjX0M+p1LBLBOgPNA==", 8).Length);
                LogWrap.DbgCrystal = true;
                Crypto.GenerateKeys();
                // With DbgCrystal on, the generated key is logged as 32 numbers and the IV as 16.
                // Dispose switches the flag off again.
                Assert.Matches(@"Key: (\d+, ){31}\d+\nIV: (\d+, ){15}\d+", play.Log.ToString());
            }
        }

        [Fact]
        public void WriterWritesHidesSerializesAndDeletes()
        {
            using (new Play())
            {
                // A unique name keeps this folder apart from any other run.
                var writer = new Writer("WriterTest" + Guid.NewGuid().ToString("N"), true);
                string path = writer.WriteFile(".notes", "first");
                writer.WriteFile(".notes", "second");
                // The second write replaces the first rather than appending.
                Assert.Equal("second", File.ReadAllText(path).Trim());
                string ser = writer.SerializeFile("list.bin", new List<int> { 1, 2, 3 });
                // The returned path is Dir followed by the file name, so Dir must end with a
                // separator.
                Assert.Equal(writer.Dir + "list.bin", ser);
                Assert.NotEmpty(Convert.FromBase64String(File.ReadAllText(ser).Trim()));
                writer.DeleteFiles();
                Assert.False(File.Exists(path));
                Assert.False(File.Exists(ser));
                // Directory.Delete throws on a non-empty folder, so this also checks that
                // DeleteFiles left nothing behind.
                Directory.Delete(writer.Dir);
            }
        }

        [Fact]
        public void ServerTimeOverNtpAndTcpAndMinValueAfterTheAttempts()
        {
            Assert.True(TimeServer.Server.Start());
            // The address is saved first and restored in finally because ServerTime's setting is
            // static.
            string tcp = ServerTime.ServerAddrTcp;
            try
            {
                foreach (bool useTcp in new[] { false, true })
                {
                    ServerTime.UseTcp = useTcp;
                    ServerTime.ServerAddrTcp = TimeServer.Server.Address;
                    // Over both NTP and TCP, a working server gives a time within 5 seconds of the
                    // local clock.
                    Assert.True((Fetch(TimeServer.Server.Address) - DateTime.UtcNow).Duration() < TimeSpan.FromSeconds(5));
                    ServerTime.ServerAddrTcp = "127.0.0.2";
                    // An address with no server yields DateTime.MinValue once the attempts run
                    // out.
                    Assert.Equal(DateTime.MinValue, Fetch("127.0.0.2"));
                }
            }
            finally { ServerTime.ServerAddrTcp = tcp; }
        }

        static DateTime Fetch(string addr)
        {
            // MaxValue marks "not answered yet", because MinValue is a real result that means
            // failure.
            DateTime got = DateTime.MaxValue;
            ServerTime.Get(t => got = t, addr, 1000, 2, 10);
            Assert.True(SpinWait.SpinUntil(() => got != DateTime.MaxValue, 10000));
            return got;
        }

        [Fact]
        public void WRandDrawsByWeightAndFollowsEdits()
        {
            var rand = new WRand<string>();
            rand.Add("a", 1f);
            rand.Add("b", 3f);
            // Adding "a" again does not change its weight: b is drawn about 3/(1+3) = 75 % of the
            // time, about 3000 of 4000 draws.
            rand.Add("a", 5f);
            // A fixed seed makes the count repeatable.
            UnityEngine.Random.InitState(7);
            Assert.InRange(Enumerable.Range(0, 4000).Count(_ => rand.GetRand() == "b"), 2800, 3200);
            // A zero weight is never drawn.
            rand.Edit("b", 0f);
            Assert.All(Enumerable.Range(0, 200), _ => Assert.Equal("a", rand.GetRand()));
            rand.EditAll(1f);
            // EditAll sets every weight to 1, and after "a" is removed only "b" remains.
            rand.Remove("a");
            Assert.All(Enumerable.Range(0, 200), _ => Assert.Equal("b", rand.GetRand()));
            rand.Clear();
            // An empty set draws null.
            Assert.Null(rand.GetRand());
        }

        [Fact]
        public void PoolReusesFreeObjectsGrowsAndPrunesDestroyedOnes()
        {
            using (new Play())
            {
                GameObject parent = Build.Go("Parent");
                var pool = new Pool(Build.Prefab("Coin", go => { }, ui: false), 2, parent.transform);
                GameObject first = pool.Get();
                // An object that is still inactive is handed out again.
                Assert.Same(first, pool.Get());
                first.SetActive(true);
                GameObject second = pool.Get();
                Assert.NotSame(first, second);
                second.SetActive(true);
                // Once both objects are active, a third Get grows the pool past its initial 2 and
                // parents the new object under the given transform.
                Assert.Equal(parent.transform, pool.Get().transform.parent);
                Assert.Equal(3, pool.GetAll().Count);
                UnityEngine.Object.Destroy(first);
                // The engine step lets the deferred Destroy take effect.
                Engine.Step();
                pool.Get();
                // The next Get prunes the destroyed object, leaving 2.
                Assert.Equal(2, pool.GetAll().Count);
            }
        }
        #endregion
    }
}
