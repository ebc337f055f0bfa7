/*
 * Holds the program's external links in static fields, filled from a VersionInfo object in one
 * call. Until ReadLinksFromVersionInfo runs every field is null, so readers depend on that call
 * having happened first, and a later call overwrites every field with the new values. Most links
 * come as an English and a Russian pair, while SessionLordUrl and TableOptimizerUrl have only one.
 */
using System.Runtime.CompilerServices;
using ClientServerCommon;
using Common;

namespace ZenreVex.Common.Providers
{
	public class ExternalUrlProvider
	{
		/// <summary>
		/// Static, so every reader in the process shares one copy of each link; the En and Ru
		/// suffixes pick the language variant copied from the matching VersionInfo property.
		/// </summary>
		public static string PlanetConverterUrlEn;
		public static string PlanetConverterUrlRu;
		public static string KingsConverterUrlEn;
		public static string KingsConverterUrlRu;
		public static string IPokerToolsEn;
		public static string IPokerToolsRu;
		public static string WPNToolsUrlEn;
		public static string WPNToolsUrlRu;
		public static string MPNToolsUrlEn;
		public static string MPNToolsUrlRu;
		public static string PartyCaptionUrlEn;
		public static string PartyCaptionUrlRu;
		public static string PacificCaptionUrlEn;
		public static string PacificCaptionUrlRu;
		public static string StarsCaptionUrlEn;
		public static string StarsCaptionUrlRu;
		public static string StarsHelperUrlEn;
		public static string StarsHelperUrlRu;
		public static string SessionLordUrl;
		public static string TableOptimizerUrl;
		public static string WhatsNewUrlEn;
		public static string WhatsNewUrlRu;
		public static string PurchaseUrlEn;
		public static string PurchaseUrlRu;
		public static string ExpressionHelpUrlEn;
		public static string ExpressionHelpUrlRu;
		public static string WhyDynamicHUDIsNotSupportedUrlEn;
		public static string WhyDynamicHUDIsNotSupportedUrlRu;
		public static string WhyHhConverterRequiredUrlEn;
		public static string WhyHhConverterRequiredUrlRu;
		public static string WhySidesoftwareRequiredUrlEn;
		public static string WhySidesoftwareRequiredUrlRu;

		/// <summary>
		/// Copies each link from versionInfo into its field with no checks, so null or empty values
		/// pass straight through; a null versionInfo throws a NullReferenceException on the first
		/// read, before any field changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReadLinksFromVersionInfo(VersionInfo versionInfo)
		{
			// These two fields drop the Url suffix but are filled from the IPokerToolsUrl
			// properties like the rest.
			IPokerToolsEn = versionInfo.IPokerToolsUrlEn;
			IPokerToolsRu = versionInfo.IPokerToolsUrlRu;

			PlanetConverterUrlEn    = versionInfo.PlanetConverterUrlEn;
			PlanetConverterUrlRu    = versionInfo.PlanetConverterUrlRu;
			WPNToolsUrlRu           = versionInfo.WPNToolsUrlRu;
			WPNToolsUrlEn           = versionInfo.WPNToolsUrlEn;
			MPNToolsUrlEn           = versionInfo.MPNToolsUrlEn;
			MPNToolsUrlRu           = versionInfo.MPNToolsUrlRu;
			// Party, Pacific and Stars captions all take the one shared CaptionsUrl pair, so these
			// six fields hold only two distinct values after the call.
			PartyCaptionUrlEn       = versionInfo.CaptionsUrlEn;
			PartyCaptionUrlRu       = versionInfo.CaptionsUrlRu;
			PacificCaptionUrlEn     = versionInfo.CaptionsUrlEn;
			PacificCaptionUrlRu     = versionInfo.CaptionsUrlRu;
			StarsCaptionUrlEn       = versionInfo.CaptionsUrlEn;
			StarsCaptionUrlRu       = versionInfo.CaptionsUrlRu;
			StarsHelperUrlEn        = versionInfo.StarsHelperUrlEn;
			StarsHelperUrlRu        = versionInfo.StarsHelperUrlRu;
			SessionLordUrl          = versionInfo.SessionLordUrl;
			WhatsNewUrlRu           = versionInfo.WhatsNewUrlRu;
			WhatsNewUrlEn           = versionInfo.WhatsNewUrlEn;
			PurchaseUrlEn           = versionInfo.PurchaseUrlEn;
			PurchaseUrlRu           = versionInfo.PurchaseUrlRu;
			ExpressionHelpUrlEn     = versionInfo.ExpressionHelpUrlEn;
			ExpressionHelpUrlRu     = versionInfo.ExpressionHelpUrlRu;
			WhyDynamicHUDIsNotSupportedUrlEn = versionInfo.WhyDynamicHUDIsNotSupportedUrlEn;
			WhyDynamicHUDIsNotSupportedUrlRu = versionInfo.WhyDynamicHUDIsNotSupportedUrlRu;
			WhyHhConverterRequiredUrlEn = versionInfo.WhyHhConverterRequiredUrlEn;
			WhyHhConverterRequiredUrlRu = versionInfo.WhyHhConverterRequiredUrlRu;
			WhySidesoftwareRequiredUrlEn = versionInfo.WhySidesoftwareRequiredUrlEn;
			WhySidesoftwareRequiredUrlRu = versionInfo.WhySidesoftwareRequiredUrlRu;
			TableOptimizerUrl = versionInfo.TableOptimizerUrl;
			KingsConverterUrlEn = versionInfo.KingsConverterUrlEn;
			KingsConverterUrlRu = versionInfo.KingsConverterUrlRu;
		}

	}
}
