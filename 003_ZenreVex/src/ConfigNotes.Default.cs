using Common;

namespace ZenreVex.DataView
{
    public partial class ConfigNotes : IHasDefault<ConfigNotes>
    {
        /// <summary>
        /// The notes' settings before any were saved: the stat note marker in the colour the notes page shows for it unset (ColorPickerViewModel's "Gray").
        /// </summary>
        public ConfigNotes Default()
        {
            return new ConfigNotes { StatNoteMarkerBrush = "Gray" };
        }
    }
}
