/*
 * Converts player color marker files from the older format into the new model. ConvertColorMarkers
 * makes sure the target directory exists, then has RefactoredObjectConverter load each ".cm" file
 * under the working directory's ColorMarkers folder as XML. Each loaded marker goes to
 * ConvertAndSavePlayerColorMarker, which maps it and checks it against the shared
 * ConfigColorMarkers.I list. That method then writes it as JSON, one file per player and room.
 */
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.IO;
using System.Linq;

namespace ConvertFrom2_0Lib
{
    public class ColorMarkersConverter
    {
        public void ConvertColorMarkers()
        {
            DirectoryHelper.CreateIfNotExists(PathsProvider.GetAbsoluteDir<ColorMarker>());
            RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.PlayerColorMarker>(Path.Combine(Environment.CurrentDirectory, "ColorMarkers"), ".cm",ConvertAndSavePlayerColorMarker, false, new SaveLoadObjectXML());
        }


        public ZenreVex.Model.PlayerColorMarker ConvertPlayerColorMarker(ConvertFrom2_0Lib.Old.PlayerColorMarker oldMarker)
        {
            return new ZenreVex.Model.PlayerColorMarker()
            {
                Player = new NicknameRoom()
                {
                    Nickname = oldMarker.Player.Nickname,
                    Room = oldMarker.Player.Room
                },
                ColorMarker = ConvertColorMarker(oldMarker.ColorMarker)
            };
        }

        public ZenreVex.Model.ColorMarker ConvertColorMarker(ConvertFrom2_0Lib.Old.ColorMarker oldMarker)
        {
            return new ZenreVex.Model.ColorMarker()
            {
                Color = oldMarker.Color,
                Description = oldMarker.Description,
                Id = oldMarker.Id,
                IsReg = oldMarker.IsReg
            };
        }

        public void ConvertColorMarkersConfig()
        {
           
        }


        private void ConvertAndSavePlayerColorMarker(ConvertFrom2_0Lib.Old.PlayerColorMarker oldMarker)
        {
            var newMarker = ConvertPlayerColorMarker(oldMarker);
            // A config entry matches if it has the same Id, or the same Color and IsReg, so a
            // marker whose Id changed still finds its entry by color and reg flag.
            var marker = ConfigColorMarkers.I.ColorMarkers.FirstOrDefault(x => x.Id.Equals(oldMarker.ColorMarker.Id) || (x.Color == oldMarker.ColorMarker.Color && x.IsReg == oldMarker.ColorMarker.IsReg));
            if (marker != null)
            {
                // On a match, the saved player marker takes all four fields from the config entry,
                // Description included, so it agrees with the configured marker and not the old
                // file.
                newMarker.ColorMarker.Id = marker.Id;
                newMarker.ColorMarker.Color = marker.Color;
                newMarker.ColorMarker.IsReg = marker.IsReg;
                newMarker.ColorMarker.Description = marker.Description;
            }
            else
            {
                // An unmatched marker is added and the config is saved right away, so later files
                // with the same Id or Color/IsReg match this new entry and add no duplicate.
                ConfigColorMarkers.I.ColorMarkers.Add(newMarker.ColorMarker);
                ConfigColorMarkers.I.Save();
            }
            // The file name is the nickname with restricted characters replaced, a comma, the room
            // abbreviation and the ColorMarker extension, so a second marker for the same player
            // and room overwrites the first.
            new SaveLoadObjectJson().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<ColorMarker>(), FileHelper.ReplaceRestrictedCharsInFileName(newMarker.Player.Nickname) +
                                                "," + newMarker.Player.Room.ToAbbreviation() +
                                                PathsProvider.GetExtension<ColorMarker>()),
                newMarker);
        }
    }
}
