// Stand-in for the Unity engine: the device's software keyboard and the bridge to Android Java. The
// keyboard keeps the text the Player or a test types into it; the Java bridge knows the one app on
// the device (its activity, package manager and package info); no Java runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The software keyboard: one is on screen at a time, from Open until done or closed.</summary>
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard s_current;
		public static bool hideInput;

		public string text;
		public bool active;
		public bool done;
		// The frame up to which a keyboard whose Done was pressed is still on screen.
		int m_doneFrame;

		TouchScreenKeyboard(string text)
		{
			this.text = text ?? "";
			active = true;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default)
		{
			s_current = new TouchScreenKeyboard(text);
			Debug.Log("[engine] keyboard open (" + type + ")");
			return s_current;
		}

		/// <summary>
		/// True while a keyboard is open: as on a device, one whose Done was pressed stays on screen
		/// for the next frame (the one its app sees done in), then closes.
		/// </summary>
		public static bool visible
		{
			get { return s_current != null && s_current.active && (!s_current.done || Time.frameCount <= s_current.m_doneFrame); }
		}

		/// <summary>
		/// Types into the open keyboard (for the Player and tests); '\b' deletes a character, and a
		/// line break (or the two characters \n, as a script writes it) is the Done key. With no
		/// keyboard open the keys go to the next immediate-mode text field.
		/// </summary>
		public static void Type(string keys)
		{
			if (!visible || s_current.done) { GUI.Type(keys); return; }
			foreach (char c in keys.Replace("\\n", "\n"))
			{
				if (c == '\n') { PressDone(); return; }
				if (c == '\b') { if (s_current.text.Length > 0) s_current.text = s_current.text.Substring(0, s_current.text.Length - 1); }
				else s_current.text += c;
			}
		}

		/// <summary>Presses the open keyboard's Done key (for the Player and tests).</summary>
		public static void PressDone()
		{
			if (!visible || s_current.done) return;
			s_current.done = true;
			s_current.m_doneFrame = Time.frameCount + 1;
		}

	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	/// <summary>The app as the device knows it: its package name, version name and version code.</summary>
	public static class AndroidDevice
	{
		public static string packageName = "com.example.game";
		public static string versionName = "1.0.0";
		public static int versionCode = 1;
	}

	/// <summary>A Java object: its fields and the methods the game calls on it.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_className;
		protected readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();
		protected readonly Dictionary<string, Func<object[], object>> m_methods = new Dictionary<string, Func<object[], object>>();

		protected AndroidJavaObject(string className, bool isClass)
		{
			m_className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Func<object[], object> m;
			if (!m_methods.TryGetValue(methodName, out m)) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_className + "." + methodName);
			return Cast<T>(m(args));
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public T Get<T>(string fieldName)
		{
			object v;
			if (!m_fields.TryGetValue(fieldName, out v)) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + m_className + "." + fieldName);
			return Cast<T>(v);
		}

		static T Cast<T>(object v)
		{
			if (v == null || v is T) return (T)v;
			return (T)Convert.ChangeType(v, typeof(T));
		}

		public void Dispose() { }

		// The Java objects of the device.
		internal static AndroidJavaObject Activity()
		{
			AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", false);
			activity.m_methods["getPackageName"] = a => AndroidDevice.packageName;
			activity.m_methods["getPackageManager"] = a => PackageManager();
			return activity;
		}

		static AndroidJavaObject PackageManager()
		{
			AndroidJavaObject pm = new AndroidJavaObject("android.content.pm.PackageManager", false);
			pm.m_methods["getPackageInfo"] = a =>
			{
				string name = (string)a[0];
				if (name != AndroidDevice.packageName) throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + name);
				AndroidJavaObject info = new AndroidJavaObject("android.content.pm.PackageInfo", false);
				info.m_fields["packageName"] = AndroidDevice.packageName;
				info.m_fields["versionName"] = AndroidDevice.versionName;
				info.m_fields["versionCode"] = AndroidDevice.versionCode;
				return info;
			};
			return pm;
		}
	}

	/// <summary>A Java class: its static fields.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
			switch (className)
			{
				case "com.unity3d.player.UnityPlayer":
					m_fields["currentActivity"] = Activity();
					break;
				case "android.content.pm.PackageManager":
					m_fields["GET_META_DATA"] = 128;
					break;
				default:
					throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
		}

		public T GetStatic<T>(string fieldName)
		{
			return Get<T>(fieldName);
		}
	}
}
