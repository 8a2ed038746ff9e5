// Stand-in for Unity: PlayerPrefs kept in a JSON file (FilePath, DeleteAll and Save are stand-in-only levers / Unity's).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "snakes-and-ladders", "playerprefs.json");
		static Store store;

		public static string FilePath { get => path; set { path = value; store = null; } }

		static Store S => store ??= File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, JsonSerializer.Serialize(S));
		}

		public static void DeleteAll() { store = new Store(); Save(); }

		static void Remove(string key) { S.Ints.Remove(key); S.Floats.Remove(key); S.Strings.Remove(key); }

		public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => S.Floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out var v) ? v : defaultValue;
		/// <summary>
		/// Each Set writes the whole file at once here, where Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); S.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); S.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); S.Strings[key] = value; Save(); }
	}
}
