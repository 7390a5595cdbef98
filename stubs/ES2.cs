// Replacement for Easy Save 2 (ES2), an asset-store plug-in that no registry serves: keeps each
// value under its key in one JSON file, save.json, in the folder the program runs in, so a later
// run finds it.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES2
{
	const string file = "save.json";

	static Dictionary<string, JsonElement> Read () =>
		File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file)) : new Dictionary<string, JsonElement> ();

	public static void Save<T> (T value, string key)
	{
		Dictionary<string, JsonElement> data = Read ();
		data [key] = JsonSerializer.SerializeToElement (value);
		File.WriteAllText (file, JsonSerializer.Serialize (data));
	}

	public static T Load<T> (string key) => Read () [key].Deserialize<T> ();

	public static bool Exists (string key) => Read ().ContainsKey (key);
}
