using System.Collections.Generic;
using GameFramework.Sound;
using Newtonsoft.Json;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace GameMain
{
    /// <summary>
    /// Plays the game's sounds by number. The asset of each id comes from the table
    /// Resources/Configs/Sound.json: UI sounds (10001..10009) play once in the "UISound" group,
    /// music (4 main, 5 boss battle, 6 super mine) loops in the "Music" group, one track at a
    /// time. Mute silences a whole group.
    /// </summary>
    public static class SoundExtension
    {
        private const string UISoundGroup = "UISound";
        private const string MusicGroup = "Music";

        private static Dictionary<string, Dictionary<int, string>> s_SoundTable;
        private static int? s_MusicSerialId;

        /// <summary>
        /// Plays the UI sound with that id; null when the id is not in the table.
        /// </summary>
        public static int? PlayUISound(SoundComponent soundComponent, int uiSoundId, object userData = null)
        {
            string assetName = GetAssetName(UISoundGroup, uiSoundId);
            if (assetName == null)
            {
                return null;
            }
            return soundComponent.PlaySound(assetName, UISoundGroup, 0, null, userData);
        }

        /// <summary>
        /// Stops the music playing now and loops the track with that id; null when the id is not
        /// in the table (the current music then keeps playing).
        /// </summary>
        public static int? PlayMusic(this SoundComponent soundComponent, int musicId, object userData)
        {
            string assetName = GetAssetName(MusicGroup, musicId);
            if (assetName == null)
            {
                return null;
            }
            if (s_MusicSerialId.HasValue)
            {
                soundComponent.StopSound(s_MusicSerialId.Value);
                s_MusicSerialId = null;
            }
            PlaySoundParams playSoundParams = new PlaySoundParams();
            playSoundParams.Priority = 64;
            playSoundParams.Loop = true;
            s_MusicSerialId = soundComponent.PlaySound(assetName, MusicGroup, playSoundParams.Priority, playSoundParams, userData);
            return s_MusicSerialId;
        }

        /// <summary>
        /// Mutes or unmutes every sound of the group ("Music", "UISound", "Sound").
        /// </summary>
        public static void Mute(SoundComponent soundComponent, string soundGroupName, bool mute)
        {
            soundComponent.GetSoundGroup(soundGroupName).Mute = mute;
        }

        private static string GetAssetName(string group, int id)
        {
            if (s_SoundTable == null)
            {
                TextAsset table = Resources.Load<TextAsset>("Configs/Sound");
                s_SoundTable = table == null
                    ? new Dictionary<string, Dictionary<int, string>>()
                    : JsonConvert.DeserializeObject<Dictionary<string, Dictionary<int, string>>>(table.text);
            }
            Dictionary<int, string> ids;
            string assetName;
            if (s_SoundTable.TryGetValue(group, out ids) && ids.TryGetValue(id, out assetName))
            {
                return assetName;
            }
            Debug.LogWarning(string.Format("No {0} sound with id {1} in Configs/Sound.", group, id));
            return null;
        }
    }
}
