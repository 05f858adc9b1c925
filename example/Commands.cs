using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's commands, one per line: what a tap, a key, a finger or the device would do.
    /// </summary>
    public class Commands
    {
        readonly TextWriter Out;

        public Commands(TextWriter output)
        {
            Out = output;
            // The engine is handed the same writer, so its lines appear among the echoed commands
            // in the order they happen.
            Engine.Out = output;
        }

        /// <summary>Runs one command; false once the game should end.</summary>
        public bool Run(string line)
        {
            // Blank lines and lines starting with '#' return true without being echoed, so a
            // script can hold notes and spacing.
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            Out.WriteLine("> " + line);
            // A null separator splits on whitespace, and the count of 3 keeps any further spaces
            // inside the last part: "remote rpc Hit 1 2" gives "remote", "rpc" and "Hit 1 2".
            string[] parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            // A missing argument or rest becomes null; commands that need one then fail inside the
            // try and are reported as bad commands.
            string arg = parts.Length > 1 ? parts[1] : null;
            string rest = parts.Length > 2 ? parts[2] : null;
            // The filter catches only parse and argument errors, plus null references when the
            // argument was missing; any other exception leaves Run and reaches the caller.
            try
            {
                // parts[0] always exists, because the trimmed line is not empty at this point.
                switch (parts[0])
                {
                    // Parsing with the invariant culture reads "0.5" the same way under every
                    // locale; a missing number throws ArgumentNullException, which the filter
                    // catches as an ArgumentException.
                    case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                    case "call": Call(arg, rest); break;
                    case "set": SetValue(arg, rest); break;
                    case "touch": Touch(arg, rest); break;
                    case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); break;
                    case "mic": Engine.SetMicLevel(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                    // Only "on" pauses; "off", any other word or no word at all resumes.
                    case "pause": Engine.ApplicationPause(arg == "on"); break;
                    case "scene": Engine.LoadScene(arg); break;
                    case "screen": Screen(); break;
                    // Looks at the first Button of each active object and matches either its
                    // object name or the text of the first Text at or below it, so "tap skip"
                    // finds a button labelled "skip". If Engine.Click returns false, the line "no
                    // button" is printed.
                    case "tap": if (!Engine.Click(Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && (b.name == arg || b.GetComponentInChildren<Text>()?.text == arg)))) Out.WriteLine("no button " + arg); break;
                    // Every argument except "fail" makes sign-in succeed; when no name is given,
                    // the earlier player name stays.
                    case "signin": SocialService.SignInSucceeds = arg != "fail"; SocialService.PlayerName = rest ?? SocialService.PlayerName; break;
                    case "recorder": Everyplay.RecorderPresent = arg == "on"; break;
                    // "none" marks the ad service as not ready and leaves the outcome unchanged;
                    // any other word is parsed case-insensitively as a ShowResult.
                    case "ad": Ads.AdService.Ready = arg != "none"; if (arg != "none") Ads.AdService.Outcome = (Ads.ShowResult)Enum.Parse(typeof(Ads.ShowResult), arg, true); break;
                    // Only "grant" answers yes; "deny" or any other word answers no.
                    case "permit": Plugins.Android.PermissionPlease.PermissionPlease.Answer = arg == "grant"; break;
                    // With no words after the action the array is empty, so w[0] throws
                    // IndexOutOfRangeException, which Run reports as a bad command.
                    case "remote": Remote(arg, (rest ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
                    // Quit returns false at once, without waiting for Engine.QuitRequested.
                    case "quit": Application.Quit(); return false;
                    default: Out.WriteLine("unknown command: " + parts[0] + " (" + Help + ")"); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException && arg == null)
            {
                Out.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
            // Commands other than quit can also end the run when the engine reports that a quit
            // was requested.
            return !Engine.QuitRequested;
        }

        public const string Help = "wait S | call Component.Method [arg] | set Component.Field value | touch down|up | key KeyCode | mic LEVEL | pause on|off | scene Name | screen | tap NAME | signin ok|fail [name] | recorder on|off | ad finished|skipped|failed|none | permit grant|deny | remote join NAME [ROOM]|spawn PREFAB [DATA...]|pos X Y Z|rpc METHOD [ARGS...]|leave | quit";

        /// <summary>The host acting for the remote player of the multiplayer room.</summary>
        static void Remote(string what, string[] w)
        {
            // Each case reads its words from w; a null or unknown action reaches the default and
            // throws.
            switch (what)
            {
                // The room is optional and is passed as null when it is left out.
                case "join": RemotePlayer.Join(w[0], w.Length > 1 ? w[1] : null); break;
                // Each word after the prefab name is converted separately by RemotePlayer.Parse
                // and passed on as instantiation data.
                case "spawn": RemotePlayer.Instantiate(w[0], w.Skip(1).Select(s => RemotePlayer.Parse(s)).ToArray()); break;
                // The words are joined with commas, so "pos 1 2 3" is parsed as "1,2,3" into a
                // Vector3.
                case "pos": RemotePlayer.SetStream(RemotePlayer.Parse(string.Join(",", w), typeof(Vector3))); break;
                case "rpc": RemotePlayer.Rpc(w[0], w.Skip(1).ToArray()); break;
                case "leave": RemotePlayer.Leave(); break;
                default: throw new ArgumentException("remote join|spawn|pos|rpc|leave");
            }
        }

        static (string type, string member) Split(string target)
        {
            // The last dot splits the target, so "A.B.C" gives type "A.B" and member "C".
            int dot = target.LastIndexOf('.');
            // Rejects a target with no dot at all (-1) or one that starts with a dot (0).
            if (dot <= 0) throw new ArgumentException("expected Component.Member");
            return (target.Substring(0, dot), target.Substring(dot + 1));
        }

        static IEnumerable<MonoBehaviour> Active(string type)
        {
            // Matches the short type name, without namespace, and keeps only behaviours that are
            // active and enabled, in Engine.Behaviours order.
            return Engine.Behaviours.Where(b => b.GetType().Name == type && b.isActiveAndEnabled);
        }

        /// <summary>What a button wired to that method does: the tap on it, or the call itself.</summary>
        void Call(string target, string arg)
        {
            // Finds a button on an active object whose persistent onClick entry has a target of
            // that type name and that method name; when an argument is given, the stored argument
            // must print as the same invariant string. For example, "call ModeMenu.ClkEndless"
            // finds the BtnEndless that Prefabs wires to that method.
            var (type, method) = Split(target);
            Button button = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Button>())
                .FirstOrDefault(b => Enumerable.Range(0, b.onClick.GetPersistentEventCount()).Any(i =>
                    b.onClick.GetPersistentTarget(i) != null && b.onClick.GetPersistentTarget(i).GetType().Name == type &&
                    b.onClick.GetPersistentMethodName(i) == method &&
                    (arg == null || Convert.ToString(Engine.GetPersistentArgument(b.onClick, i), CultureInfo.InvariantCulture) == arg)));
            // A matched button always goes through Engine.Click so its interactable state counts;
            // if the click is refused, the method is not invoked directly.
            if (button != null)
            {
                if (!Engine.Click(button)) Out.WriteLine("button " + button.name + " cannot be used now");
                return;
            }
            // Fallback: the first active behaviour of the type, and its first method with that
            // name that takes no parameters or, when an argument is given, at most one.
            MonoBehaviour mb = Active(type).FirstOrDefault();
            MethodInfo m = mb?.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= (arg == null ? 0 : 1));
            // This applies when an argument is given but the method found takes none.
            if (m != null && arg != null && m.GetParameters().Length == 0)
            {
                // A value names the component holding it, e.g. the language button of arSA.
                mb = Active(type).FirstOrDefault(b => b.name == arg || b.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Any(f => Convert.ToString(f.GetValue(b), CultureInfo.InvariantCulture) == arg));
                // The argument has been used to pick the instance, so the method is invoked with
                // no arguments.
                arg = null;
            }
            if (mb == null || m == null)
            {
                Out.WriteLine(mb == null ? "no active " + type : "no method " + method + " on " + type);
                return;
            }
            // A single argument is converted to the type of the method's first parameter by Parse.
            object[] args = arg == null ? new object[0] : new[] { Parse(arg, m.GetParameters()[0].ParameterType) };
            // A TargetInvocationException is unwrapped and logged, so an exception inside the game
            // method does not stop the script.
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>A toggle, slider or input field held in that field takes the value.</summary>
        void SetValue(string target, string value)
        {
            var (type, field) = Split(target);
            // Only the first active behaviour of the type is used, even when several exist.
            MonoBehaviour mb = Active(type).FirstOrDefault();
            if (mb == null)
            {
                Out.WriteLine("no active " + type);
                return;
            }
            object widget = Engine.GetField(mb, field);
            // A missing value becomes "", which clears an input field; for a toggle, slider or
            // scrollbar it makes the parse throw FormatException, which Run reports.
            value = value ?? string.Empty;
            switch (widget)
            {
                // bool.Parse accepts "true" or "false" in any letter case.
                case Toggle t: t.isOn = bool.Parse(value); break;
                case Slider s: s.value = float.Parse(value, CultureInfo.InvariantCulture); break;
                case InputField f: f.text = value; break;
                case Scrollbar sb: sb.value = float.Parse(value, CultureInfo.InvariantCulture); break;
                default: Out.WriteLine(type + "." + field + " is not a toggle, slider or input field"); return;
            }
        }

        void Touch(string what, string rest)
        {
            // "up" ignores any further words.
            if (what == "up")
            {
                Engine.TouchUp();
                return;
            }
            if (what != "down") throw new ArgumentException("touch down|up");
            // For example, "touch down 100 200 0.8" presses at (100, 200) with 0.8 as the second
            // value. With fewer than two numbers the position is null, a single number is ignored,
            // and the second value defaults to 0.
            float[] n = (rest ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            Vector2? at = n.Length >= 2 ? new Vector2(n[0], n[1]) : (Vector2?)null;
            Engine.TouchDown(at, n.Length >= 3 ? n[2] : 0f);
        }

        static object Parse(string s, Type type)
        {
            // Strings pass through unchanged, enums are matched by name ignoring case, and
            // everything else goes through Convert.ChangeType with the invariant culture, so "2.5"
            // becomes a float 2.5 for a float parameter.
            if (type == typeof(string)) return s;
            if (type.IsEnum) return Enum.Parse(type, s, true);
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        /// <summary>What a player would see: the scene, the active camera, the open menus and every UI element.</summary>
        void Screen()
        {
            Out.WriteLine("== screen: scene " + Engine.SceneName + " ==");
            // Of the enabled cameras on active objects, the one with the highest depth counts as
            // the one in front.
            Camera cam = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).OrderByDescending(c => c.depth).FirstOrDefault();
            MobileBloom bloom = cam == null ? null : cam.GetComponent<MobileBloom>();
            Out.WriteLine("camera: " + (cam == null ? "none" : cam.name) + (bloom != null && bloom.enabled ? " (bloom)" : ""));
            // The names of active, enabled behaviours whose type name ends in "Menu", each listed
            // once.
            var menus = Engine.Behaviours.Where(b => b.isActiveAndEnabled && b.GetType().Name.EndsWith("Menu")).Select(b => b.GetType().Name).Distinct();
            Out.WriteLine("menus: " + string.Join(", ", menus));
            GameObject player = GameObject.FindWithTag("Player");
            // The player line is printed only when a Player-tagged object exists and the front
            // camera is not the menu camera.
            if (player != null && cam != null && cam.name != "MainMenuCamera")
            {
                Animator anim = player.GetComponent<Animator>();
                var state = anim == null ? Enumerable.Empty<string>() : anim.State;
                // "(Clone)" is stripped so that instances print under their prefab names;
                // obstacles also show their x position to one decimal.
                var chunks = Engine.Objects.Where(g => g.GetComponent<Chunk>() != null && g.activeInHierarchy).Select(g => g.name.Replace("(Clone)", ""));
                var obstacles = Engine.Objects.Where(g => g.GetComponent<Obstacle>() != null && g.activeInHierarchy).Select(g => g.name.Replace("(Clone)", "") + " " + g.transform.position.x.ToString("F1"));
                Out.WriteLine("player: " + player.transform.position.ToString("F1") + " " + string.Join(" ", state) + "; level: " + string.Join(", ", chunks) + "; obstacles: " + string.Join(", ", obstacles));
            }
            // UI roots are active top-level objects that have a RectTransform, such as the canvas
            // MainScene creates.
            foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy && g.transform is RectTransform))
                Print(root, 0);
            // The demo scenes show their prop animations; in the game they move its pickups and props.
            foreach (GameObject prop in Engine.Objects.Where(g => Engine.SceneName != Scenes.Main && g.activeInHierarchy && g.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name.StartsWith("Prop") && c.GetType().Namespace == "Crystal")))
            {
                Transform t = prop.transform;
                // Only the first material is shown, and only when the object has a Renderer.
                Material m = prop.GetComponent<Renderer>()?.materials.FirstOrDefault();
                Out.WriteLine("prop " + prop.name + ": pos " + t.localPosition.ToString("F2") + " rot " + t.localEulerAngles.ToString("F0") + " scale " + t.localScale.ToString("F2") +
                    (m == null ? "" : " colour " + m.color + " offset " + m.mainTextureOffset.ToString("F2")));
            }
        }

        void Print(GameObject go, int depth)
        {
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            // An inactive object, or one whose own CanvasGroup alpha is 0.01 or less, is skipped
            // together with everything below it. Panels that Prefabs hides at alpha 0 therefore
            // stay out of the listing until a tween raises their alpha.
            if (!go.activeInHierarchy || group != null && group.alpha <= 0.01f) return;
            string shown = Describe(go);
            // Objects with nothing to describe are not printed and add no indent, so their
            // children appear at the parent's depth, two spaces per level.
            if (shown != null) Out.WriteLine(new string(' ', 2 * depth) + go.name + shown);
            for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, shown != null ? depth + 1 : depth);
        }

        static string Describe(GameObject go)
        {
            var parts = new List<string>();
            Text text = go.GetComponent<Text>();
            // Newlines are escaped so that each element stays on one output line.
            if (text != null && text.enabled && text.text.Length > 0) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            // A button counts as disabled when either it or a toggle on the same object is not
            // interactable; Build.Toggle puts both on one object.
            if (button != null) parts.Add(button.IsInteractable() && (toggle == null || toggle.IsInteractable()) ? "[button]" : "[button, disabled]");
            if (toggle != null) parts.Add(toggle.isOn ? "[x]" : "[ ]");
            Slider slider = go.GetComponent<Slider>();
            // For example, a value of 1.5 with a maximum of 3 prints "[slider 1.5/3]".
            if (slider != null) parts.Add("[slider " + slider.value.ToString("0.###") + "/" + slider.maxValue.ToString("0.###") + "]");
            InputField input = go.GetComponent<InputField>();
            if (input != null) parts.Add("[input \"" + input.text + "\"]");
            Image image = go.GetComponent<Image>();
            // Only an enabled image with a sprite is shown; a button's own Image made by
            // Build.Button has no sprite and prints nothing.
            if (image != null && image.enabled && image.sprite != null) parts.Add("<" + image.sprite.name + ">");
            RawImage raw = go.GetComponent<RawImage>();
            if (raw != null && raw.texture != null) parts.Add("<" + raw.texture.name + " " + raw.texture.width + "x" + raw.texture.height + ">");
            // Null means nothing to show, which Print uses to leave the object out and keep its
            // children at the same indent.
            return parts.Count == 0 ? null : ": " + string.Join(" ", parts);
        }
    }
}
