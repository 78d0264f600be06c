using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Tests
{
    /// <summary>
    /// Writes a save (the stand-in engine's PlayerPrefs file) into a data folder before the game starts, and reads
    /// what the game saved there.
    /// </summary>
    public static class Seed
    {
        public static string Save(params (string key, object value)[] prefs)
        {
            string data = PlayerRun.NewData();
            Dictionary<string, object> file = new Dictionary<string, object>();
            foreach (var (key, value) in prefs)
            {
                string type = value is int ? "int" : value is float ? "float" : "string";
                file[key] = new Dictionary<string, object> { { "type", type }, { "value", value } };
            }
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), JsonSerializer.Serialize(file));
            return data;
        }

        /// <summary>The value the game saved under the key, as text.</summary>
        public static string Saved(string data, string key)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")))[key]["value"].ToString();
        }

        /// <summary>The saved slots (player_info): a car of each level in the slots from pos0 on.</summary>
        public static string Slots(params int[] levels)
        {
            string cars = string.Join(",", levels.Select((lv, pos) => "{\"lv\":" + lv + ",\"pos\":" + pos + "}"));
            return "{\"cars\":[" + cars + "],\"carUp\":[],\"boxes\":[],\"lockCount\":10}";
        }

        /// <summary>A save with the tutorial off, a level 10 car owned (the features open) and a purse that pays for everything.</summary>
        public static string Rich()
        {
            return Save(("OpenGuide", 0), ("coin", "100000000"), ("diamonds", 5000), ("current_car_lv", 10));
        }
    }
}
