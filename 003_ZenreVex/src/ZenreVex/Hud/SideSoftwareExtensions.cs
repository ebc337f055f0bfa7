/*
 * Maps each SideSoftware value to what the HUD needs about it: a short label, the poker room it
 * works with, whether it is in the Pacific or caption group, and an English or Russian download
 * address. Every method is a stateless extension that switches on or compares the enum value, so
 * the methods can be called in any order. The label and room lookups throw NotImplementedException
 * for a value without a case. The two download lookups return a fixed default address instead.
 */
using System;
using ZenreVex.Poker;
using ZenreVex.Common.Providers;
using Common;
using System.Runtime.CompilerServices;

namespace ZenreVex.Hud
{
    public static class SideSoftwareExtensions
    {
        /// <summary>
        /// Returns abreviated string of side software.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToAbbr(this SideSoftware ss)
        {
            // Both Pacific values share the label "888C", so the label cannot tell them apart; use
            // the enum value or IsPacific instead. A value with no case here, such as
            // FullTiltCaption, reaches the default and throws.
            switch (ss)
            {
                case SideSoftware.StarsHelper: return "SH";
                case SideSoftware.SessionLord: return "SL";
                case SideSoftware.PacificCaption: return "888C";
                case SideSoftware.PartyCaption: return "PC";
				case SideSoftware.IPokerTools: return "IPT";
                case SideSoftware.PacificCaption2: return "888C";
                case SideSoftware.StarsCaption: return "SC";
                case SideSoftware.WPNTools: return "WPNTools";
                case SideSoftware.MPNTools: return "MPNTools";
                case SideSoftware.TableOptimizer: return "TO";
                default: throw new NotImplementedException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPacific(this SideSoftware ss)
        {
            // True for exactly the two values that ToRoom maps to Rooms.Pacific, so the two
            // methods agree.
            return ss == SideSoftware.PacificCaption2 || ss == SideSoftware.PacificCaption;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCaption(this SideSoftware ss)
        {
            // Four values count as captions here, and PartyCaption returns false. FullTiltCaption
            // returns true, yet ToAbbr and ToRoom have no case for it and throw when given it.
            return ss == SideSoftware.PacificCaption || ss == SideSoftware.PacificCaption2 || ss == SideSoftware.StarsCaption
                || ss == SideSoftware.FullTiltCaption;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rooms ToRoom(this SideSoftware sideSoftware)
        {
            // Several tools share one room, so the mapping is many-to-one. For example,
            // StarsHelper, SessionLord, StarsCaption and TableOptimizer all give Rooms.PokerStars.
            // An unlisted value throws rather than getting a default room.
            switch (sideSoftware)
            {
                case SideSoftware.StarsHelper:
                case SideSoftware.SessionLord:
                case SideSoftware.StarsCaption:
                case SideSoftware.TableOptimizer:
                    return Rooms.PokerStars;

                case SideSoftware.PartyCaption:
                    return Rooms.PartyPoker;

                case SideSoftware.PacificCaption:
                case SideSoftware.PacificCaption2:
                    return Rooms.Pacific;

                case SideSoftware.IPokerTools:
                    return Rooms.IPoker;

                case SideSoftware.WPNTools:
                    return Rooms.WinningPokerNetwork;

                case SideSoftware.MPNTools:
                    return Rooms.Microgaming;

                default:
                    throw new NotImplementedException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DownloadUrlEn(this SideSoftware ss)
        {
            // Both Pacific values return the same English address. SessionLord and TableOptimizer
            // return one address that DownloadUrlRu also returns. Unlike ToAbbr, an unlisted value
            // such as FullTiltCaption falls to the default address instead of throwing.
            switch (ss)
            {
                case SideSoftware.StarsHelper: return ExternalUrlProvider.StarsHelperUrlEn;
                case SideSoftware.SessionLord: return ExternalUrlProvider.SessionLordUrl;
				case SideSoftware.IPokerTools: return ExternalUrlProvider.IPokerToolsEn;
				case SideSoftware.MPNTools: return ExternalUrlProvider.MPNToolsUrlEn;
                case SideSoftware.WPNTools: return ExternalUrlProvider.WPNToolsUrlEn;
                case SideSoftware.StarsCaption: return ExternalUrlProvider.StarsCaptionUrlEn;
                case SideSoftware.PartyCaption: return ExternalUrlProvider.PartyCaptionUrlEn;
                case SideSoftware.PacificCaption: return ExternalUrlProvider.PacificCaptionUrlEn;
                case SideSoftware.PacificCaption2: return ExternalUrlProvider.PacificCaptionUrlEn;
                case SideSoftware.TableOptimizer: return ExternalUrlProvider.TableOptimizerUrl;
                default: return "http://google.com";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DownloadUrlRu(this SideSoftware ss)
        {
            // Has the same cases as DownloadUrlEn, with Russian addresses in place of the English
            // ones. When a new value is added, give it a case in both switches so that neither
            // language falls back to the default.
            switch (ss)
            {
                case SideSoftware.StarsHelper: return ExternalUrlProvider.StarsHelperUrlRu;
                case SideSoftware.SessionLord: return ExternalUrlProvider.SessionLordUrl;
                case SideSoftware.IPokerTools: return ExternalUrlProvider.IPokerToolsRu;
                case SideSoftware.MPNTools: return ExternalUrlProvider.MPNToolsUrlRu;
                case SideSoftware.WPNTools: return ExternalUrlProvider.WPNToolsUrlRu;
                case SideSoftware.StarsCaption: return ExternalUrlProvider.StarsCaptionUrlRu;
                case SideSoftware.PartyCaption: return ExternalUrlProvider.PartyCaptionUrlRu;
                case SideSoftware.PacificCaption: return ExternalUrlProvider.PacificCaptionUrlRu;
                case SideSoftware.PacificCaption2: return ExternalUrlProvider.PacificCaptionUrlRu;
                case SideSoftware.TableOptimizer: return ExternalUrlProvider.TableOptimizerUrl;
                default: return "http://google.com";
            }
        }
    }
}
