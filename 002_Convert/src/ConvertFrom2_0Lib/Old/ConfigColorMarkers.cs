/*
 * Holds old color-marker settings as a list of ColorMarker records and offers a two-entry Default
 * set. Convert builds the new ZenreVex.Config.ConfigColorMarkers by passing each old marker
 * through ColorMarkersConverter.ConvertColorMarker, keeping the list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Model;

namespace ConvertFrom2_0Lib.Old
{
    [Serializable]
    public class ConfigColorMarkers : IOldConvert<ZenreVex.Config.ConfigColorMarkers>
    {
        public List<Old.ColorMarker> ColorMarkers;


        /// <summary>
        /// Builds a fresh instance on every read, so callers may change the result freely; the Id
        /// fields of both markers are left unset.
        /// </summary>
        public static ConfigColorMarkers Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new ConfigColorMarkers
                {
                    ColorMarkers = new List<ColorMarker>
                    {
                        new ColorMarker
                        {
                            Color = "#FFA30407",
                            Description = "Reg",
                            IsReg = true
                        },
                        new ColorMarker
                        {
                            Color = "#FF029B02",
                            Description = "Fish",
                            IsReg = false
                        }
                    }
                };
            }
        }
        /// <summary>
        /// ColorMarkers must not be null, because LINQ Select throws ArgumentNullException on a
        /// null source; a new converter is created for each element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZenreVex.Config.ConfigColorMarkers Convert()
        {
            return new ZenreVex.Config.ConfigColorMarkers()
            {
                ColorMarkers = this.ColorMarkers.Select(x => new ColorMarkersConverter().ConvertColorMarker(x)).ToList()
            };
        }
    }
}
