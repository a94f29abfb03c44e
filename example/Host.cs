// The host's commands: levels, touches, keys, game time, messages from the Android side, the
// inspector (set/get), the screen size and a listing of what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Runs a script of text commands against the running game: Execute parses one line and drives
	/// input, time or inspection, Find resolves objects by name or path, and Member, GetField and
	/// SetField reach component members by reflection.
	/// </summary>
	public static class Host
	{
		// Clears the engine and opens level 0, as the game starts.
		public static void Start()
		{
			// Scenes.Build is installed after the reset, so the builder is in place before level 0
			// is loaded.
			Engine.Reset();
			Engine.BuildLevel = Scenes.Build;
			Application.LoadLevel(0);
			Open();
		}

		// The frame that loads the level, then the one that starts its scripts
		static void Open()
		{
			Engine.Frame();
			Engine.Frame();
		}

		// Runs one command; false on quit.
		public static bool Execute(string line)
		{
			// Everything from '#' on is ignored, so "click Back # close" runs as "click Back".
			int hash = line.IndexOf('#');
			string text = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
			// Blank or comment-only lines are not echoed and never end the run.
			if (text.Length == 0)
			{
				return true;
			}
			Console.WriteLine("> " + text);
			// A null separator splits on whitespace, and the limit of 4 leaves everything after
			// the third word in one part with its spaces: "send Exam OnCardClicked a b" gives
			// send, Exam, OnCardClicked and "a b".
			string[] a = text.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				// A missing argument makes a[1], a[2] or a[3] throw IndexOutOfRangeException,
				// which the filter below reports as a bad command.
				switch (a[0])
				{
				case "level":
					int n;
					// A number loads by index, anything else by name, so "level 2" and "level
					// FacebookTest" both work.
					if (int.TryParse(a[1], out n))
					{
						Application.LoadLevel(n);
					}
					else
					{
						Application.LoadLevel(a[1]);
					}
					Open();
					break;
				case "click":
					// The press and the release each get their own frame, so scripts see the
					// button held down before it is let go.
					GameObject go = Find(a[1]);
					UICamera.Press(go);
					Engine.Frame();
					UICamera.Release(go);
					Engine.Frame();
					break;
				case "press":
					UICamera.Press(Find(a[1]));
					Engine.Frame();
					break;
				case "release":
					UICamera.Release(Find(a[1]));
					Engine.Frame();
					break;
				case "drag":
					UICamera.Drag(Find(a[1]), new Vector2(Number(a[2]), Number(a[3])));
					Engine.Frame();
					break;
				case "key":
					// The key name is parsed ignoring case, so "escape" and "Escape" give the same
					// KeyCode.
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
					Engine.Frame();
					break;
				case "wait":
					Engine.Run(Number(a[1]));
					break;
				case "send":
					// With a fourth part, the whole remainder is passed as one string argument;
					// without one, the message is sent with no argument.
					string rest = a.Length > 3 ? a[3] : null;
					if (rest == null)
					{
						Find(a[1]).SendMessage(a[2]);
					}
					else
					{
						Find(a[1]).SendMessage(a[2], rest);
					}
					Engine.Frame();
					break;
				case "set":
					// The value is all the text after the member name, trimmed, so spaces survive:
					// "set HintLabel UILabel.text Pick one" sets "Pick one".
					SetField(Find(a[1]), a[2], text.Substring(text.IndexOf(a[2], StringComparison.Ordinal) + a[2].Length).Trim());
					Engine.Frame();
					break;
				case "get":
					// Lists print as "[a, b]" through Format.
					Console.WriteLine(a[2] + " = " + Format(GetField(Find(a[1]), a[2])));
					break;
				case "screen":
					// Sizes are parsed as floats and truncated, so "1024.9" becomes 1024; the
					// third argument asks for full screen.
					Screen.SetResolution((int)Number(a[1]), (int)Number(a[2]), true);
					Engine.Frame();
					break;
				case "show":
					foreach (GameObject root in Engine.Roots)
					{
						Show(root.transform, root.name);
					}
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("Unknown command: " + a[0]);
					break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is MissingMemberException)
			{
				Console.WriteLine("Bad command: " + text + " (" + e.Message + ")");
			}
			// A quit requested by the game during the command also stops the run.
			return !Engine.QuitRequested;
		}

		static float Number(string s)
		{
			// The invariant culture makes "0.5" parse the same whatever the machine's locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		// A name or a path ("Exam/Card2/Button"); an active object first.
		public static GameObject Find(string path)
		{
			// Inactive objects are searched too, but an active match returns at once; otherwise
			// the first inactive match in root and child order is kept.
			GameObject found = null;
			foreach (GameObject root in Engine.Roots)
			{
				foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				{
					// The "/" on both sides matches the name or path only at whole-name
					// boundaries: "Card2/Button" matches "UI Root/Exam/Card2/Button", while
					// "ard2/Button" does not.
					if ((Path(t) + "/").EndsWith("/" + path + "/") || Path(t) == path)
					{
						if (t.gameObject.activeInHierarchy)
						{
							return t.gameObject;
						}
						found = found ?? t.gameObject;
					}
				}
			}
			if (found == null)
			{
				throw new ArgumentException("no object " + path);
			}
			return found;
		}

		static string Path(Transform t)
		{
			// Names from the root down, joined by "/", as Show prints them.
			return t.parent ? Path(t.parent) + "/" + t.name : t.name;
		}

		static MemberInfo Member(GameObject go, string componentField, out object owner)
		{
			// The argument is "Component.member"; without a dot p[1] throws
			// IndexOutOfRangeException, and parts after a second dot are ignored.
			string[] p = componentField.Split('.');
			owner = null;
			foreach (Component c in go.GetComponentsInChildren<Component>(true))
			{
				// Only components on the object itself count, matched by short type name; the loop
				// runs on, so the last such component wins.
				if (c.gameObject == go && c.GetType().Name == p[0])
				{
					owner = c;
				}
			}
			if (owner == null)
			{
				throw new ArgumentException("no component " + p[0]);
			}
			// Public and non-public instance members, inherited ones included; the first one
			// returned is used.
			MemberInfo[] m = owner.GetType().GetMember(p[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			if (m.Length == 0)
			{
				throw new MissingMemberException(p[0], p[1]);
			}
			return m[0];
		}

		static object GetField(GameObject go, string componentField)
		{
			object owner;
			MemberInfo m = Member(go, componentField, out owner);
			// A field is read directly; any other member is handled as a property.
			return m is FieldInfo ? ((FieldInfo)m).GetValue(owner) : ((PropertyInfo)m).GetValue(owner);
		}

		static void SetField(GameObject go, string componentField, string value)
		{
			object owner;
			MemberInfo m = Member(go, componentField, out owner);
			Type type = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
			// Strings are kept as typed, enums parse by name ignoring case, and other types go
			// through Convert.ChangeType with the invariant culture, so "0.5" on a float field
			// gives 0.5f.
			object v = type == typeof(string) ? value
				: type.IsEnum ? Enum.Parse(type, value, true)
				: Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			if (m is FieldInfo)
			{
				((FieldInfo)m).SetValue(owner, v);
			}
			else
			{
				((PropertyInfo)m).SetValue(owner, v);
			}
		}

		static string Format(object v)
		{
			// Strings are enumerable as characters, so they are excluded; nested collections
			// format recursively, e.g. int[] {1, 2} gives "[1, 2]".
			if (v is System.Collections.IEnumerable && !(v is string))
			{
				List<string> items = new List<string>();
				foreach (object o in (System.Collections.IEnumerable)v)
				{
					items.Add(Format(o));
				}
				return "[" + string.Join(", ", items) + "]";
			}
			return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		// Prints every active object: its path, label text, sprite and texture.
		static void Show(Transform t, string path)
		{
			// An object hidden by its own flag is skipped together with all of its children.
			if (!t.gameObject.activeSelf)
			{
				return;
			}
			string line = path;
			UIWidget w = t.GetComponent<UIWidget>();
			if (w is UILabel)
			{
				line += "  label \"" + ((UILabel)w).text + "\"";
			}
			if (w is UISprite)
			{
				line += "  sprite " + ((UISprite)w).spriteName;
			}
			if (w is UITexture && ((UITexture)w).mainTexture)
			{
				line += "  texture " + ((UITexture)w).mainTexture.name;
			}
			// An alpha below 0.01 is marked, since such a widget is present but cannot be seen.
			if (w && w.alpha < 0.01f)
			{
				line += "  (transparent)";
			}
			Console.WriteLine(line);
			for (int i = 0; i < t.childCount; i++)
			{
				// Child paths are built the same way Path builds them, so a printed path can be
				// passed back to Find.
				Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
			}
		}
	}
}
