namespace ZenreVex.Properties {
    using System;

    /// <summary>Labels of the settings shown by ConfigAutoView, one per field of the [AutoView] settings.</summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZenreVex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ShowOpportunities {
            get { return ResourceManager.GetString("ShowOpportunities", resourceCulture); }
        }

        public static string ShowAutoVsHero {
            get { return ResourceManager.GetString("ShowAutoVsHero", resourceCulture); }
        }

        public static string MinOppsToShowAutoVsHero {
            get { return ResourceManager.GetString("MinOppsToShowAutoVsHero", resourceCulture); }
        }

        public static string MinOppsToSubstituteByAutoVsHero {
            get { return ResourceManager.GetString("MinOppsToSubstituteByAutoVsHero", resourceCulture); }
        }

        public static string AutoHeroIsFishOr1RegLeft {
            get { return ResourceManager.GetString("AutoHeroIsFishOr1RegLeft", resourceCulture); }
        }

        public static string ShowOpponentsCards {
            get { return ResourceManager.GetString("ShowOpponentsCards", resourceCulture); }
        }

        public static string ShowBbsInsteadOfAmounts {
            get { return ResourceManager.GetString("ShowBbsInsteadOfAmounts", resourceCulture); }
        }

        public static string AutoPlayActionIntervalMs {
            get { return ResourceManager.GetString("AutoPlayActionIntervalMs", resourceCulture); }
        }

        public static string ShowHerosCards {
            get { return ResourceManager.GetString("ShowHerosCards", resourceCulture); }
        }

        public static string SynscronizeHUDWithRealGame {
            get { return ResourceManager.GetString("SynscronizeHUDWithRealGame", resourceCulture); }
        }

        public static string ReplayerAlwaysOnTop {
            get { return ResourceManager.GetString("ReplayerAlwaysOnTop", resourceCulture); }
        }

        public static string EnableHudLogging {
            get { return ResourceManager.GetString("EnableHudLogging", resourceCulture); }
        }

        public static string EnableAutoImportLogging {
            get { return ResourceManager.GetString("EnableAutoImportLogging", resourceCulture); }
        }

        public static string EnableDatabaseLogging {
            get { return ResourceManager.GetString("EnableDatabaseLogging", resourceCulture); }
        }

        public static string IsVertical {
            get { return ResourceManager.GetString("IsVertical", resourceCulture); }
        }

        public static string ShowPercents {
            get { return ResourceManager.GetString("ShowPercents", resourceCulture); }
        }

        public static string ShowHandsCount {
            get { return ResourceManager.GetString("ShowHandsCount", resourceCulture); }
        }

        public static string ShowWeakHandsPercent {
            get { return ResourceManager.GetString("ShowWeakHandsPercent", resourceCulture); }
        }

        public static string IndicatorsHasEqualSizes {
            get { return ResourceManager.GetString("IndicatorsHasEqualSizes", resourceCulture); }
        }

        public static string DivideValuesByWtsd {
            get { return ResourceManager.GetString("DivideValuesByWtsd", resourceCulture); }
        }

        public static string HandsCountFontSize {
            get { return ResourceManager.GetString("HandsCountFontSize", resourceCulture); }
        }

        public static string WeakHandsPercentFontSize {
            get { return ResourceManager.GetString("WeakHandsPercentFontSize", resourceCulture); }
        }

        public static string ToShowOnlyWithShowdown {
            get { return ResourceManager.GetString("ToShowOnlyWithShowdown", resourceCulture); }
        }

        public static string MinPotSizeToShowInBB {
            get { return ResourceManager.GetString("MinPotSizeToShowInBB", resourceCulture); }
        }
    

        public static string MaxValueToDisplayOneDecimal {
            get { return ResourceManager.GetString("MaxValueToDisplayOneDecimal", resourceCulture); }
        }

        public static string Display99InsteadOf100 {
            get { return ResourceManager.GetString("Display99InsteadOf100", resourceCulture); }
        }

        public static string OppsFontSize {
            get { return ResourceManager.GetString("OppsFontSize", resourceCulture); }
        }

        public static string OppsForegroundBrush {
            get { return ResourceManager.GetString("OppsForegroundBrush", resourceCulture); }
        }

        public static string MaxOppsToShowOpps {
            get { return ResourceManager.GetString("MaxOppsToShowOpps", resourceCulture); }
        }

        public static string IsOpportunitiesInScopes {
            get { return ResourceManager.GetString("IsOpportunitiesInScopes", resourceCulture); }
        }

        public static string StatOpacityInCaseOfSmallSample {
            get { return ResourceManager.GetString("StatOpacityInCaseOfSmallSample", resourceCulture); }
        }

        public static string MaxOppsToEnableStatOpacity {
            get { return ResourceManager.GetString("MaxOppsToEnableStatOpacity", resourceCulture); }
        }
    }
}
