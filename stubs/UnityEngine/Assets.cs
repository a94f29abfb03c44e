// Stand-in for the engine's assets and storage: Resources read from a folder (GAME_RESOURCES;
// .txt/.bytes text assets, .png textures sized from the PNG header, .wav clips timed from the WAV
// header), TextAsset, Texture2D, AudioClip, Material, PlayerPrefs kept in a file (GAME_PREFS), and
// WWW / WWWForm for local files only (no network).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] kinds = { ".png", ".wav", ".txt", ".bytes" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string Root()
		{
			string root = Environment.GetEnvironmentVariable("GAME_RESOURCES");
			return string.IsNullOrEmpty(root) ? Path.Combine(AppContext.BaseDirectory, "Resources") : root;
		}

		// path: under the Resources folder, without the extension, '/' between folders. The same file gives the same asset object until it is unloaded.
		public static Object Load(string path)
		{
			string file = FindFile(path);
			return file == null ? null : LoadFile(file);
		}

		// Every asset of that type under the folder (sub-folders too), in name order.
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> found = new List<Object>();
			string dir = FindDirectory(Split(path));
			if (dir != null)
			{
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					Object asset = LoadFile(file);
					if (asset != null && type.IsInstanceOfType(asset))
					{
						found.Add(asset);
					}
				}
			}
			return found.ToArray();
		}

		// Nothing is held that the scripts could still miss, so there is nothing to free.
		public static void UnloadUnusedAssets()
		{
		}

		// Loaded assets stay cached, so there is nothing to free.
		public static void UnloadAsset(Object assetToUnload)
		{
		}

		internal static void Forget()
		{
			cache.Clear();
		}

		static string[] Split(string path)
		{
			return (path ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
		}

		static string FindDirectory(string[] parts)
		{
			string dir = Root();
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string part in parts)
			{
				dir = Path.Combine(dir, part);
				if (!Directory.Exists(dir))
				{
					return null;
				}
			}
			return dir;
		}

		static string FindFile(string path)
		{
			string[] parts = Split(path);
			if (parts.Length == 0)
			{
				return null;
			}
			string dir = FindDirectory(parts[..^1]);
			if (dir == null)
			{
				return null;
			}
			string name = parts[parts.Length - 1];
			foreach (string kind in kinds)
			{
				string exact = Path.Combine(dir, name + kind);
				if (File.Exists(exact))
				{
					return exact;
				}
			}
			return null;
		}

		static Object LoadFile(string file)
		{
			Object asset;
			if (cache.TryGetValue(file, out asset))
			{
				return asset;
			}
			string kind = Path.GetExtension(file).ToLowerInvariant();
			if (kind == ".txt" || kind == ".bytes")
			{
				asset = new TextAsset(File.ReadAllBytes(file));
			}
			else if (kind == ".png")
			{
				Texture2D texture = new Texture2D(0, 0);
				texture.LoadImage(File.ReadAllBytes(file));
				asset = texture;
			}
			else if (kind == ".wav")
			{
				asset = new AudioClip(WavLength(file));
			}
			else
			{
				return null;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			cache[file] = asset;
			return asset;
		}

		// Length in seconds: bytes of the "data" chunk / byte rate of the "fmt " chunk.
		static float WavLength(string file)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
			{
				Stream s = r.BaseStream;
				if (s.Length < 12 || Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF")
				{
					return 0f;
				}
				r.ReadUInt32();
				if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE")
				{
					return 0f;
				}
				uint byteRate = 0;
				while (s.Position + 8 <= s.Length)
				{
					string id = Encoding.ASCII.GetString(r.ReadBytes(4));
					long size = r.ReadUInt32();
					long next = s.Position + size + (size & 1);
					if (id == "fmt " && size >= 12)
					{
						r.ReadUInt16();
						r.ReadUInt16();
						r.ReadUInt32();
						byteRate = r.ReadUInt32();
					}
					else if (id == "data")
					{
						size = Math.Min(size, s.Length - s.Position);
						return byteRate == 0 ? 0f : (float)((double)size / byteRate);
					}
					s.Position = next;
				}
				return 0f;
			}
		}
	}

	public sealed class TextAsset : Object
	{
		readonly byte[] data;

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public byte[] bytes { get { return data; } }
	}

	public class Texture : Object
	{
		internal int w;
		internal int h;

		internal Texture()
		{
		}

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	// No pixels are kept: only the size (from the PNG header when an image is loaded).
	public sealed class Texture2D : Texture
	{
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		// True for a PNG (width and height from its IHDR chunk); otherwise the size stays.
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24)
			{
				return false;
			}
			for (int i = 0; i < 8; i++)
			{
				if (data[i] != signature[i])
				{
					return false;
				}
			}
			if (Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
			{
				return false;
			}
			w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		public void Apply()
		{
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		// Nothing is drawn, so there are no pixels to encode.
		public byte[] EncodeToPNG()
		{
			return new byte[0];
		}
	}

	public sealed class AudioClip : Object
	{
		readonly float seconds;

		internal AudioClip(float seconds)
		{
			this.seconds = seconds;
		}

		public float length { get { return seconds; } }
	}

	public sealed class Material : Object
	{
	}

	// Kept in the GAME_PREFS file (default PlayerPrefs.txt next to the program), one "kind<TAB>key<TAB>value"
	// line each; read at first use, written on every Set and on Save.
	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> values;
		static string valuesFile;

		static string FilePath()
		{
			string file = Environment.GetEnvironmentVariable("GAME_PREFS");
			return string.IsNullOrEmpty(file) ? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt") : file;
		}

		static SortedDictionary<string, object> Values()
		{
			string file = FilePath();
			if (values != null && file == valuesFile)
			{
				return values;
			}
			values = new SortedDictionary<string, object>(StringComparer.Ordinal);
			valuesFile = file;
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					int number;
					if (parts.Length != 3)
					{
						continue;
					}
					if (parts[0] == "i" && int.TryParse(parts[2], out number))
					{
						values[Unescape(parts[1])] = number;
					}
					else if (parts[0] == "s")
					{
						values[Unescape(parts[1])] = Unescape(parts[2]);
					}
				}
			}
			return values;
		}

		internal static void Forget()
		{
			values = null;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		static void Write()
		{
			string file = FilePath();
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> entry in Values())
			{
				bool isInt = entry.Value is int;
				text.Append(isInt ? "i" : "s").Append('\t').Append(Escape(entry.Key)).Append('\t');
				text.Append(isInt ? entry.Value.ToString() : Escape((string)entry.Value)).Append('\n');
			}
			File.WriteAllText(file, text.ToString());
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values().TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Write();
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values().TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value ?? "";
			Write();
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Write();
		}

		public static void Save()
		{
			Write();
		}
	}

	// Local files only: a file:// URL is done at once, with an error when the file is missing;
	// anything else fails as if there were no network.
	public sealed class WWW
	{
		readonly string errorText;

		WWW(string error)
		{
			errorText = error;
		}

		public string error { get { return errorText; } }

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = url.Substring(7);
				return new WWW(File.Exists(path) ? null : "Couldn't open file " + path);
			}
			return new WWW("Cannot connect to destination host");
		}
	}

	public sealed class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(fieldName + "=" + value);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			fields.Add(fieldName + "=<" + fileName + ", " + (contents == null ? 0 : contents.Length) + " bytes>");
		}

		public override string ToString()
		{
			return "WWWForm(" + string.Join(", ", fields) + ")";
		}
	}
}
