// Stand-in for the Easy Save 2 plug-in (ES2): each key and value a line of one text file, whose path the
// host or a test sets. An absent key loads default(T).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static class ES2
{
    public static string path = "save.es2";

    public static Dictionary<string, string> All() => File.Exists(path)
        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();

    public static bool Exists(string key) => All().ContainsKey(key);

    public static void Save<T>(T value, string key)
    {
        Dictionary<string, string> all = All();
        all[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
    }

    public static T Load<T>(string key) => All().TryGetValue(key, out string v)
        ? (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture)
        : default(T);
}
