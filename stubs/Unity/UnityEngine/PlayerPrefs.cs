// Stand-in for UnityEngine (Unity engine): PlayerPrefs, kept in a text file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// The file is "playerprefs.txt", one entry a line: type (i, f or s), tab, key, tab, value, with
	// backslash, tab and line breaks escaped. It is read on first use (and again whenever
	// persistentDataPath changes) and written on every change and on Save, so nothing is lost
	// if the program stops without saving.
	public static class PlayerPrefs
	{
		public const string FileName = "playerprefs.txt";

		static Dictionary<string, object> values;
		static string loadedFrom;

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			if (Values.TryGetValue(key, out v) && v is int)
				return (int)v;
			return defaultValue;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			if (Values.TryGetValue(key, out v) && v is float)
				return (float)v;
			return defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			if (Values.TryGetValue(key, out v) && v is string)
				return (string)v;
			return defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static bool HasKey(string key)
		{
			return key != null && Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (key != null && Values.Remove(key))
				Write();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}

		public static void Save()
		{
			Write();
		}

		// ---- storage ----

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (values == null || loadedFrom != path)
				{
					values = Read(path);
					loadedFrom = path;
				}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			Values[key] = value;
			// Unity writes prefs to disk only on Save and on quit, but this stub rewrites the
			// whole file on every change.
			Write();
		}

		static Dictionary<string, object> Read(string path)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			if (!File.Exists(path))
				return d;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string text = Unescape(parts[2]);
				if (parts[0] == "i")
				{
					int i;
					if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
						d[key] = i;
				}
				else if (parts[0] == "f")
				{
					float f;
					if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
						d[key] = f;
				}
				else if (parts[0] == "s")
					d[key] = text;
			}
			return d;
		}

		/// <summary>
		/// Unity keeps prefs in a platform store, such as the registry on Windows, but this stub
		/// replaces one sorted text file whole, through a .tmp file.
		/// </summary>
		static void Write()
		{
			Dictionary<string, object> d = Values;
			string path = loadedFrom;
			StringBuilder sb = new StringBuilder();
			List<string> keys = new List<string>(d.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
			{
				object v = d[key];
				string type, text;
				if (v is int)
				{
					type = "i";
					text = ((int)v).ToString(CultureInfo.InvariantCulture);
				}
				else if (v is float)
				{
					type = "f";
					text = ((float)v).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					text = (string)v;
				}
				sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\') sb.Append("\\\\");
				else if (c == '\t') sb.Append("\\t");
				else if (c == '\n') sb.Append("\\n");
				else if (c == '\r') sb.Append("\\r");
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					if (n == 't') sb.Append('\t');
					else if (n == 'n') sb.Append('\n');
					else if (n == 'r') sb.Append('\r');
					else sb.Append(n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
