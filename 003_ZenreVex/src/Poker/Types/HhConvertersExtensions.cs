/*
 * Extension methods that give each HhConverters value a display name and a Russian or English
 * download address for its converter app.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Providers;

namespace ZenreVex.Poker
{
	public static class HhConvertersExtensions
	{
		/// <summary>
		/// Name reads the NameAttribute through this cache and uses the enum member's own name when
		/// none is found.
		/// </summary>
		private static readonly EnumAttributesCache<HhConverters, NameAttribute> HhConvertersCache = new EnumAttributesCache<HhConverters, NameAttribute>();

		public static string Name(this HhConverters converter) => 
			HhConvertersCache.GetValue(converter)?.Value ?? converter.ToString();

		#region Download link converter app

		public static string DownloadLinkRu(this HhConverters hhConverter)
		{
			switch (hhConverter)
			{
				case HhConverters.PlanetConverter:
					return ExternalUrlProvider.PlanetConverterUrlRu;
				case HhConverters.KingsConverter:
					return ExternalUrlProvider.KingsConverterUrlRu;
				// Converters without a known address get a fixed generic address instead of an
				// error.
				default:
					return "http://google.com";
			}
		}

		public static string DownloadLinkEn(this HhConverters hhConverter)
		{
			switch (hhConverter)
			{
				case HhConverters.PlanetConverter:
					return ExternalUrlProvider.PlanetConverterUrlEn;
				case HhConverters.KingsConverter:
					return ExternalUrlProvider.KingsConverterUrlEn;
				default:
					return "http://google.com";
			}
		}
		#endregion
	}
}
