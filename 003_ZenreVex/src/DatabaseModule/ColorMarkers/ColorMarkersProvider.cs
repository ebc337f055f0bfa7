/*
 * Works out which color marker to show for a player. A marker the user saved wins if its Id still
 * matches an entry in the current config. Otherwise the configured reg or fish marker is used,
 * depending on the reg check for the given game type. ReloadRegFishMarkers sets reg, fish and
 * Config, so it has to run before GetMarker can use them. SetMarker stores the choice in the
 * repository and then publishes ColorMarkerChanged.
 */
using System;
using System.Linq;
using Common;
using JetBrains.Annotations;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;
using Npgsql;

namespace ZenreVex.Database
{
    public partial class ColorMarkersProvider : IColorMarkersProvider
    {
        [NotNull]
        private ColorMarker reg;
        [NotNull]
        private ColorMarker fish;

        private ConfigColorMarkers Config;
        [NotNull]
        private IRegHelper regHelper;
        [NotNull]
        private ColorMarkersRepository repository;

        public void SetMarker(NicknameRoom player, ColorMarker marker)
        {
            PlayerColorMarker st = new PlayerColorMarker {ColorMarker = marker, Player = player};

            repository.Save(st);

            Workflow.EventAggregator.GetEvent<ColorMarkerChanged>().Publish(st);
        }

        /// <summary>
        /// Return player marker, if player not have his own marker return reg/fish marker
        /// </summary>
        [NotNull]
        public ColorMarkerResult GetMarker(NicknameRoom player, GameTypeOption gametypeToCheckReg)
        {
            ColorMarker backlightColor = null;
            PlayerColorMarker res = repository.Get(player);

            // A saved marker whose Id is no longer in Config.ColorMarkers is ignored, so the
            // player falls through to the reg/fish marker.
            if (res != null)
                backlightColor = Config.ColorMarkers.FirstOrDefault(x => x.Id.Equals(res.ColorMarker.Id));

            // The false flag marks a marker the user set; reg/fish results carry true.
            if (backlightColor != null)
                return new ColorMarkerResult(backlightColor, false);

            if (regHelper.IsReg(player.Nickname, player.Room, gametypeToCheckReg)) 
                return new ColorMarkerResult(reg, true);

            return new ColorMarkerResult(fish, true);
        }

        public ColorMarker GetMarkerSetByUser(NicknameRoom player)
        {
            // Returns the marker as it was stored, without checking it against the current config.
            var marker = repository.Get(player);

            if (marker == null)
                return null;

            return marker.ColorMarker;
        }

        public void ReloadRegFishMarkers(ConfigColorMarkers config)
        {
            // If the config has no reg or non-reg entry, a fresh default config supplies one;
            // First throws if the defaults lack it too.
            reg = config.ColorMarkers.FirstOrDefault(x => x.IsReg) ?? new ConfigColorMarkers().Default().ColorMarkers.First(x => x.IsReg);
            fish = config.ColorMarkers.FirstOrDefault(x => !x.IsReg) ?? new ConfigColorMarkers().Default().ColorMarkers.First(x => !x.IsReg);
            Config = config;
        }

        private void OnColorMarkersChanged(ConfigColorMarkers obj)
        {
            // Reloads from ConfigColorMarkers.I, not from the object passed in.
            ReloadRegFishMarkers(ConfigColorMarkers.I);
        }
    }
}
