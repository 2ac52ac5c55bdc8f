using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Comet.Tests
{
    // Every resource key and image the comet app's code and XAML name, read from the sources at
    // test time, must be in each language dictionary the code loads and under Images/.
    public class ResourceTests
    {
        private static readonly string[] Roots = { "Comet/src/Comet", "JALDEFEN/src/JALDEFEN", "JALDEFEN/src/comet", "Comet/src/update" };
        private const string App = "Comet/src/Comet";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Comet.slnx"))) dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
            return dir;
        }

        private static IEnumerable<KeyValuePair<string, string>> Sources(string root)
        {
            foreach (string r in Roots)
                foreach (string f in Directory.EnumerateFiles(Path.Combine(root, r), "*.*", SearchOption.AllDirectories))
                    if (f.EndsWith(".cs") || f.EndsWith(".xaml"))
                        yield return new KeyValuePair<string, string>(f, File.ReadAllText(f));
        }

        // key -> the kind of value its readers need: "String", "Brush" or "Style".
        private static Dictionary<string, string> KeysRead(string root)
        {
            var keys = new Dictionary<string, string>();
            Action<string, string> add = (key, property) =>
            {
                string kind = property == "Style" ? "Style" : property.EndsWith("ground") || property == "BorderBrush" ? "Brush" : "String";
                keys[key] = kind;
            };
            foreach (var src in Sources(root))
            {
                if (src.Key.EndsWith(".cs"))
                {
                    foreach (Match m in Regex.Matches(src.Value, @"SetResourceReference\s*\(\s*([\w.]+?)Property\s*,\s*""([^""]+)""\s*\)"))
                        add(m.Groups[2].Value, m.Groups[1].Value.Split('.').Last());
                    foreach (Match m in Regex.Matches(src.Value, @"(?:FindResource|Resources)\s*[\[(]\s*""([^""]+)"""))
                        add(m.Groups[1].Value, "Text");
                }
                else
                {
                    var local = new HashSet<string>(Regex.Matches(src.Value, @"x:Key=""([^""]+)""").Cast<Match>().Select(m => m.Groups[1].Value));
                    foreach (Match m in Regex.Matches(src.Value, @"([\w.]+)\s*=\s*""\{(?:Dynamic|Static)Resource\s+(?:ResourceKey=)?([^}\s]+)\s*\}"""))
                        if (!local.Contains(m.Groups[2].Value)) add(m.Groups[2].Value, m.Groups[1].Value.Split('.').Last());
                }
            }
            return keys;
        }

        [Fact]
        public void EveryLanguageDictionaryHoldsEveryKeyTheCodeReads()
        {
            string root = RepoRoot();
            Dictionary<string, string> keys = KeysRead(root);
            var dictionaries = Sources(root).SelectMany(s => Regex.Matches(s.Value, @"""(/Language/[^""]+\.xaml)""").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.NotEmpty(keys);
            Assert.NotEmpty(dictionaries);
            var faults = new List<string>();
            foreach (string uri in dictionaries)
            {
                string path = Path.Combine(root, App + uri);
                if (!File.Exists(path)) { faults.Add("missing " + uri); continue; }
                var held = XDocument.Load(path).Root.Elements().Where(e => e.Attribute(X + "Key") != null)
                    .ToDictionary(e => (string)e.Attribute(X + "Key"), e => e.Name.LocalName);
                foreach (var key in keys)
                {
                    string kind;
                    if (!held.TryGetValue(key.Key, out kind)) faults.Add(uri + ": no " + key.Key);
                    else if (!kind.EndsWith(key.Value)) faults.Add(uri + ": " + key.Key + " is a " + kind + ", read as " + key.Value);
                }
            }
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        [Fact]
        public void EveryImageTheCodeNamesExists()
        {
            string root = RepoRoot();
            var images = Sources(root).SelectMany(s => Regex.Matches(s.Value, @"/(Images/[^""'\s)<>]+)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.NotEmpty(images);
            var missing = images.Where(i => !File.Exists(Path.Combine(root, App, i))).ToList();
            Assert.True(missing.Count == 0, "missing: " + string.Join(", ", missing));
        }
    }
}
