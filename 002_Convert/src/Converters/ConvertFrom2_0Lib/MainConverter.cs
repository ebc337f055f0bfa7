/*
 * Runs the whole migration from the older format in a fixed order: filter groups, filters, HUD
 * profiles, popups, fonts, configs, color markers, then notes.
 */
using System.IO;
using ConvertFrom2_0Lib.Old;

namespace ConvertFrom2_0Lib
{
    public class MainConverter
    {
        public void Convert()
        {
            new FilterGroupsConverter().ConvertFilterGroups();
            FilterConverter.ConvertFilters();
            new PopupConverter().ConvertHudProfiles();
            new PopupConverter().ConvertPopups();
            new TemplatesConverter().ConvertFonts();
            // Configs, including the color marker config, are converted before
            // ConvertColorMarkers, which matches each player marker against ConfigColorMarkers.I.
            ConvertConfig();
            new ColorMarkersConverter().ConvertColorMarkers();
            NotesConverter.ConvertAllNotes();
        }

        public void ConvertConfig()
        {
            // Bet sizing is the one config read with protobuf. The others fall back to the XML
            // loader.
            ConfigConverter.ConvertConfig<ConfigBetSizing,ZenreVex.Config.ConfigBetSizing>(Path.Combine("Config", "betSizing.cg"),new Common.SaveLoadObjectProto());
            ConfigConverter.ConvertConfig<ConfigBoardGroups,ZenreVex.Config.ConfigBoardGroups>(Path.Combine("Config", "boardGroups.cg"));
            ConfigConverter.ConvertConfig<ConfigPostflopDiagramGroups,ZenreVex.Config.ConfigPostflopDiagram>(Path.Combine("Config", "postflopGroups.cg"));
            ConfigConverter.ConvertConfigColorMarkers();
        }
    }
}
