namespace ZenreVex.Properties {
    using System;

    /// <summary>Strings of the popup and HUD editor (display conditions and their descriptions).</summary>
    public class PopupHudEditor {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PopupHudEditor() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZenreVex.Properties.PopupHudEditor", typeof(PopupHudEditor).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string HudEditor {
            get { return ResourceManager.GetString("HudEditor", resourceCulture); }
        }

        public static string InitialStacksize {
            get { return ResourceManager.GetString("InitialStacksize", resourceCulture); }
        }

        public static string MassCloneFilesTooLong {
            get { return ResourceManager.GetString("MassCloneFilesTooLong", resourceCulture); }
        }

        public static string PopupEditor {
            get { return ResourceManager.GetString("PopupEditor", resourceCulture); }
        }

        public static string SelectFilterTemplate {
            get { return ResourceManager.GetString("SelectFilterTemplate", resourceCulture); }
        }

        public static string StatRangesAppliedToLeftVillains {
            get { return ResourceManager.GetString("StatRangesAppliedToLeftVillains", resourceCulture); }
        }

        public static string WrongNamingRules {
            get { return ResourceManager.GetString("WrongNamingRules", resourceCulture); }
        }

        public static string DisplayConditionsCaps {
            get { return ResourceManager.GetString("DisplayConditionsCaps", resourceCulture); }
        }

        public static string DoNotShow {
            get { return ResourceManager.GetString("DoNotShow", resourceCulture); }
        }

        public static string DontShowWhenPlayerHits {
            get { return ResourceManager.GetString("DontShowWhenPlayerHits", resourceCulture); }
        }

        public static string HerosPosition {
            get { return ResourceManager.GetString("HerosPosition", resourceCulture); }
        }

        public static string OfTheFollowingFilters {
            get { return ResourceManager.GetString("OfTheFollowingFilters", resourceCulture); }
        }

        public static string PlayerPosition {
            get { return ResourceManager.GetString("PlayerPosition", resourceCulture); }
        }

        public static string ShowOn {
            get { return ResourceManager.GetString("ShowOn", resourceCulture); }
        }

        public static string ShowWhenPlayerHits {
            get { return ResourceManager.GetString("ShowWhenPlayerHits", resourceCulture); }
        }

        public static string InitialPlayersRange {
            get { return ResourceManager.GetString("InitialPlayersRange", resourceCulture); }
        }

        public static string BBRange {
            get { return ResourceManager.GetString("BBRange", resourceCulture); }
        }

        public static string InitialStacksizeInMRange {
            get { return ResourceManager.GetString("InitialStacksizeInMRange", resourceCulture); }
        }

        public static string EffInitialStacksizeInMRange {
            get { return ResourceManager.GetString("EffInitialStacksizeInMRange", resourceCulture); }
        }

        public static string InitialStacksizeInBBRange {
            get { return ResourceManager.GetString("InitialStacksizeInBBRange", resourceCulture); }
        }

        public static string EffInitialStacksizeInBBRange {
            get { return ResourceManager.GetString("EffInitialStacksizeInBBRange", resourceCulture); }
        }

        public static string HandsRange {
            get { return ResourceManager.GetString("HandsRange", resourceCulture); }
        }

        public static string IsInPositionToHero {
            get { return ResourceManager.GetString("IsInPositionToHero", resourceCulture); }
        }

        public static string IsOutOfPositionToHero {
            get { return ResourceManager.GetString("IsOutOfPositionToHero", resourceCulture); }
        }

        public static string IsReg {
            get { return ResourceManager.GetString("IsReg", resourceCulture); }
        }

        public static string IsFish {
            get { return ResourceManager.GetString("IsFish", resourceCulture); }
        }

        public static string ShowOnPreflop {
            get { return ResourceManager.GetString("ShowOnPreflop", resourceCulture); }
        }

        public static string ShowOnFlop {
            get { return ResourceManager.GetString("ShowOnFlop", resourceCulture); }
        }

        public static string ShowOnTurn {
            get { return ResourceManager.GetString("ShowOnTurn", resourceCulture); }
        }

        public static string ShowOnRiver {
            get { return ResourceManager.GetString("ShowOnRiver", resourceCulture); }
        }

        public static string HerosInitialStacksizeInBBRange {
            get { return ResourceManager.GetString("HerosInitialStacksizeInBBRange", resourceCulture); }
        }

        public static string HerosInitialStacksizeInMRange {
            get { return ResourceManager.GetString("HerosInitialStacksizeInMRange", resourceCulture); }
        }

        public static string IsInPositionToHeroPreflop {
            get { return ResourceManager.GetString("IsInPositionToHeroPreflop", resourceCulture); }
        }

        public static string IsOutOfPositionToHeroPreflop {
            get { return ResourceManager.GetString("IsOutOfPositionToHeroPreflop", resourceCulture); }
        }

        public static string PlayersLeftRange {
            get { return ResourceManager.GetString("PlayersLeftRange", resourceCulture); }
        }

        public static string IsZoom {
            get { return ResourceManager.GetString("IsZoom", resourceCulture); }
        }

        public static string IsPacific {
            get { return ResourceManager.GetString("IsPacific", resourceCulture); }
        }

        public static string Ante {
            get { return ResourceManager.GetString("Ante", resourceCulture); }
        }

        public static string EffInitialStackVsHeroInBB {
            get { return ResourceManager.GetString("EffInitialStackVsHeroInBB", resourceCulture); }
        }

        public static string EffInitialStackVsHeroInM {
            get { return ResourceManager.GetString("EffInitialStackVsHeroInM", resourceCulture); }
        }

        public static string Chipsum {
            get { return ResourceManager.GetString("Chipsum", resourceCulture); }
        }

        public static string IsNotPacific {
            get { return ResourceManager.GetString("IsNotPacific", resourceCulture); }
        }

        public static string HideWhenPlayerFolded {
            get { return ResourceManager.GetString("HideWhenPlayerFolded", resourceCulture); }
        }

        public static string IsIncludingFiltersOR {
            get { return ResourceManager.GetString("IsIncludingFiltersOR", resourceCulture); }
        }

        public static string IsExcludingFiltersOR {
            get { return ResourceManager.GetString("IsExcludingFiltersOR", resourceCulture); }
        }

        public static string IsPlayerDidOpenRaise {
            get { return ResourceManager.GetString("IsPlayerDidOpenRaise", resourceCulture); }
        }

        public static string IsPlayerDid3bet {
            get { return ResourceManager.GetString("IsPlayerDid3bet", resourceCulture); }
        }

        public static string IsPlayerDidCall3bet {
            get { return ResourceManager.GetString("IsPlayerDidCall3bet", resourceCulture); }
        }

        public static string IsPlayerDidCallOpenRaise {
            get { return ResourceManager.GetString("IsPlayerDidCallOpenRaise", resourceCulture); }
        }

        public static string IsHuOnFlop {
            get { return ResourceManager.GetString("IsHuOnFlop", resourceCulture); }
        }

        public static string IsIgnored {
            get { return ResourceManager.GetString("IsIgnored", resourceCulture); }
        }

        public static string EffStackOnFirstActionRange {
            get { return ResourceManager.GetString("EffStackOnFirstActionRange", resourceCulture); }
        }

        public static string EffStackOnFirstActionAmongVpipedRange {
            get { return ResourceManager.GetString("EffStackOnFirstActionAmongVpipedRange", resourceCulture); }
        }

        public static string IsEffStackOnFirstActionInBB {
            get { return ResourceManager.GetString("IsEffStackOnFirstActionInBB", resourceCulture); }
        }

        public static string IsEffStackOnFirstActionAmongVpipedInBB {
            get { return ResourceManager.GetString("IsEffStackOnFirstActionAmongVpipedInBB", resourceCulture); }
        }

        public static string Opportunities {
            get { return ResourceManager.GetString("Opportunities", resourceCulture); }
        }

        public static string EffInitialStackAmongNextPlayersInBB {
            get { return ResourceManager.GetString("EffInitialStackAmongNextPlayersInBB", resourceCulture); }
        }

        public static string EffInitialStackAmongNextPlayersInM {
            get { return ResourceManager.GetString("EffInitialStackAmongNextPlayersInM", resourceCulture); }
        }

        public static string IsOpportunityFilterIdSetManually {
            get { return ResourceManager.GetString("IsOpportunityFilterIdSetManually", resourceCulture); }
        }
    }
}
