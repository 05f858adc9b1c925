/*
 * Category-gated wrappers around Unity's Debug log. An instance buffers text in a StringBuilder,
 * and Output sends it as one log entry. The static methods log straight away. Every method checks
 * its category through CategoryEnabled except the error ones, which always log.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Crystal {
  public class LogWrap {
    /// <summary>
    /// Never cleared, so calling Output twice repeats all earlier text.
    /// </summary>
    private StringBuilder Builder;
    private LogCat Category;

    public LogWrap (LogCat category) {
      Builder = new StringBuilder ();
      Category = category;
    }

    public void Append (string s) {
			// Text appended while the category is off is dropped, not held, so toggling the flag
			// mid-way leaves a partial message.
			if (CategoryEnabled (Category)) {
				Builder.Append (s);
			}
    }

    public void AppendFormat (string s, params object[] args) {
			if (CategoryEnabled (Category)) {
				Builder.AppendFormat (s, args);
			}
    }

    public void AppendLine (string s) {
			if (CategoryEnabled (Category)) {
				Builder.AppendLine (s);
			}
    }

    public void AppendLineFormat (string s, params object[] args) {
			if (CategoryEnabled (Category)) {
				// Appends the newline to the format string and reuses AppendFormat, which checks
				// the category a second time.
				AppendFormat (s + Environment.NewLine, args);
			}
    }

    /// <summary>
    /// Also true when every append happened while the category was off.
    /// </summary>
    public bool IsEmpty () {
      return Builder.Length == 0;
    }

    public void Output () {
			if (CategoryEnabled (Category)) {
				// Debug.Log takes an object, so the builder's ToString text is what appears.
				Debug.Log (Builder);
			}
    }

    public static void Log (LogCat c, string s) {
			if (CategoryEnabled (c)) {
				Debug.Log (s);
			}
    }

    public static void Log (LogCat c, string s, UnityEngine.Object o) {
			if (CategoryEnabled (c)) {
				Debug.Log (s, o);
			}
    }

    public static void LogFormat (LogCat c, string s, params object[] args) {
			if (CategoryEnabled (c)) {
				Debug.LogFormat (s, args);
			}
    }

    public static void LogFormat (UnityEngine.Object o, LogCat c, string s, params object[] args) {
			if (CategoryEnabled (c)) {
				Debug.LogFormat (o, s, args);
			}
    }

    public static void LogWarning (LogCat c, string s) {
			if (CategoryEnabled (c)) {
				Debug.LogWarning (s);
			}
    }

    public static void LogWarning (LogCat c, string s, UnityEngine.Object o) {
			if (CategoryEnabled (c)) {
				Debug.LogWarning (s, o);
			}
    }

    public static void LogWarningFormat (LogCat c, string s, params object[] args) {
			if (CategoryEnabled (c)) {
				Debug.LogWarningFormat (s, args);
			}
    }

    /// <summary>
    /// Takes no format arguments: s is passed with an empty argument list and o as the context
    /// object.
    /// </summary>
    public static void LogWarningFormat (LogCat c, string s, UnityEngine.Object o) {
			if (CategoryEnabled (c)) {
				Debug.LogWarningFormat (o, s);
			}
    }

    /// <summary>
    /// Error methods skip the category check, so errors always reach the console.
    /// </summary>
    public static void LogError (string s) {
      Debug.LogError (s);
    }

    public static void LogError (string s, UnityEngine.Object o) {
      Debug.LogError (s, o);
    }

    public static void LogErrorFormat (string s, params object[] args) {
      Debug.LogErrorFormat (s, args);
    }

    public static void LogErrorFormat (UnityEngine.Object o, string s, params object[] args) {
      Debug.LogErrorFormat (o, s, args);
    }

		/// <summary>
		/// Maps each category to its static flag, and any value not listed returns false.
		/// </summary>
		private static bool CategoryEnabled (LogCat c) {
			switch (c) {
				case LogCat.Audio:
					return DbgAudio;

				case LogCat.Capture:
					return DbgCapture;

				case LogCat.Crystal:
					return DbgCrystal;

				case LogCat.Editor:
					return DbgEditor;

				case LogCat.Game:
					return DbgGame;

				case LogCat.Input:
					return DbgInput;
				
				case LogCat.PropAnim:
					return DbgPropAnim;

				case LogCat.Tween:
					return DbgTween;

				case LogCat.Web:
					return DbgWeb;
			}
			return false;
		}

		/// <summary>
		/// Static bools start false, so every category is silent until code sets its flag.
		/// </summary>
		public static bool DbgAudio;
		public static bool DbgCapture;
		public static bool DbgCrystal;
		public static bool DbgEditor;
		public static bool DbgGame;
		public static bool DbgInput;
		public static bool DbgPropAnim;
		public static bool DbgTween;
		public static bool DbgWeb;
  }
}
