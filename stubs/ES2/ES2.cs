// Small working replacement for Easy Save 2 (ES2): each key kept in its own file under
// Application.persistentDataPath, with the calls that the game makes.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    static string PathOf(string key) { return Path.Combine(Application.persistentDataPath, "ES2", key); }

    public static void Save<T>(T value, string key)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(PathOf(key)));
        File.WriteAllText(PathOf(key), Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    public static T Load<T>(string key)
    {
        return (T)Convert.ChangeType(File.ReadAllText(PathOf(key)), typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key) { return File.Exists(PathOf(key)); }
    public static void Delete(string key) { File.Delete(PathOf(key)); }
}
