using System;
using System.Collections.Generic;
using Common;
using ProtoBuf;

namespace ZenreVex.Common
{
    /// <summary>
    /// The colors last chosen in the color picker, the latest first
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ConfigColorPicker : SingleFileObject<ConfigColorPicker>
    {
        private static ConfigColorPicker instance;

        public const int MaxColorsToKeep = 10;

        [ProtoMember(1)] public List<string> LastSelectedColors = new List<string>();

        public static ConfigColorPicker I => instance ?? (instance = new ConfigColorPicker().Load());

        public void AddToLastSelection(string color)
        {
            LastSelectedColors.Remove(color);
            LastSelectedColors.Insert(0, color);

            while (LastSelectedColors.Count > MaxColorsToKeep)
                LastSelectedColors.RemoveAt(LastSelectedColors.Count - 1);
        }
    }
}
