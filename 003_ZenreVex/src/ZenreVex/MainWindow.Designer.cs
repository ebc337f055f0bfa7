namespace ZenreVex.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MainWindow {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MainWindow() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenreVex.Properties.MainWindow", typeof(MainWindow).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddDays {
            get {
                return ResourceManager.GetString("AddDays", resourceCulture);
            }
        }
        
        public static string AlsoDeleteFolderMayHelp {
            get {
                return ResourceManager.GetString("AlsoDeleteFolderMayHelp", resourceCulture);
            }
        }
        
        public static string AreYouSureClearStats {
            get {
                return ResourceManager.GetString("AreYouSureClearStats", resourceCulture);
            }
        }
        
        public static string AreYouSureYouWantCloseApp {
            get {
                return ResourceManager.GetString("AreYouSureYouWantCloseApp", resourceCulture);
            }
        }
        
        public static string Available {
            get {
                return ResourceManager.GetString("Available", resourceCulture);
            }
        }
        
        public static string BuildingStatistics {
            get {
                return ResourceManager.GetString("BuildingStatistics", resourceCulture);
            }
        }
        
        public static string BuildStats {
            get {
                return ResourceManager.GetString("BuildStats", resourceCulture);
            }
        }
        
        public static string BuildStatsConsistencyError {
            get {
                return ResourceManager.GetString("BuildStatsConsistencyError", resourceCulture);
            }
        }
        
        public static string BuildStatsOperationDescription {
            get {
                return ResourceManager.GetString("BuildStatsOperationDescription", resourceCulture);
            }
        }
        
        public static string CantConnectToBundledPostgres {
            get {
                return ResourceManager.GetString("CantConnectToBundledPostgres", resourceCulture);
            }
        }
        
        public static string ChangePlan {
            get {
                return ResourceManager.GetString("ChangePlan", resourceCulture);
            }
        }
        
        public static string ChooseDatabase {
            get {
                return ResourceManager.GetString("ChooseDatabase", resourceCulture);
            }
        }
        
        public static string ChooseDatabaseDecription {
            get {
                return ResourceManager.GetString("ChooseDatabaseDecription", resourceCulture);
            }
        }
        
        public static string ClearStats {
            get {
                return ResourceManager.GetString("ClearStats", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string ConnectToDatabaseServer {
            get {
                return ResourceManager.GetString("ConnectToDatabaseServer", resourceCulture);
            }
        }
        
        public static string CopyHandHistory {
            get {
                return ResourceManager.GetString("CopyHandHistory", resourceCulture);
            }
        }
        
        public static string CopyJustNumbers {
            get {
                return ResourceManager.GetString("CopyJustNumbers", resourceCulture);
            }
        }
        
        public static string CopyOneCellOneWeight {
            get {
                return ResourceManager.GetString("CopyOneCellOneWeight", resourceCulture);
            }
        }
        
        public static string CopyOneCellOneWeightCrev {
            get {
                return ResourceManager.GetString("CopyOneCellOneWeightCrev", resourceCulture);
            }
        }
        
        public static string CopyOneColorOneWeight {
            get {
                return ResourceManager.GetString("CopyOneColorOneWeight", resourceCulture);
            }
        }
        
        public static string CopyOneColorOneWeightCrev {
            get {
                return ResourceManager.GetString("CopyOneColorOneWeightCrev", resourceCulture);
            }
        }
        
        public static string CountingHandsUpToDate {
            get {
                return ResourceManager.GetString("CountingHandsUpToDate", resourceCulture);
            }
        }
        
        public static string CreatenewDbOrSelect {
            get {
                return ResourceManager.GetString("CreatenewDbOrSelect", resourceCulture);
            }
        }
        
        public static string CreatingDatabase {
            get {
                return ResourceManager.GetString("CreatingDatabase", resourceCulture);
            }
        }
        
        public static string CurrentHandHistory {
            get {
                return ResourceManager.GetString("CurrentHandHistory", resourceCulture);
            }
        }
        
        public static string DatabaseImport {
            get {
                return ResourceManager.GetString("DatabaseImport", resourceCulture);
            }
        }
        
        public static string DateRange {
            get {
                return ResourceManager.GetString("DateRange", resourceCulture);
            }
        }
        
        public static string DaysLeft {
            get {
                return ResourceManager.GetString("DaysLeft", resourceCulture);
            }
        }
        
        public static string DaysTrialLeft {
            get {
                return ResourceManager.GetString("DaysTrialLeft", resourceCulture);
            }
        }
        
        public static string DownloadingRequiredUpdate {
            get {
                return ResourceManager.GetString("DownloadingRequiredUpdate", resourceCulture);
            }
        }
        
        public static string Duplicates {
            get {
                return ResourceManager.GetString("Duplicates", resourceCulture);
            }
        }
        
        public static string DuplicateSerialMsg {
            get {
                return ResourceManager.GetString("DuplicateSerialMsg", resourceCulture);
            }
        }
        
        public static string Files {
            get {
                return ResourceManager.GetString("Files", resourceCulture);
            }
        }
        
        public static string FromDatabase {
            get {
                return ResourceManager.GetString("FromDatabase", resourceCulture);
            }
        }
        
        public static string FromFiles {
            get {
                return ResourceManager.GetString("FromFiles", resourceCulture);
            }
        }
        
        public static string FromFolder {
            get {
                return ResourceManager.GetString("FromFolder", resourceCulture);
            }
        }
        
        public static string GettingHandsFromDatabase {
            get {
                return ResourceManager.GetString("GettingHandsFromDatabase", resourceCulture);
            }
        }
        
        public static string Hands {
            get {
                return ResourceManager.GetString("Hands", resourceCulture);
            }
        }
        
        public static string HandsPerHour {
            get {
                return ResourceManager.GetString("HandsPerHour", resourceCulture);
            }
        }
        
        public static string HandsPerSecond {
            get {
                return ResourceManager.GetString("HandsPerSecond", resourceCulture);
            }
        }
        
        public static string HandsPlayed {
            get {
                return ResourceManager.GetString("HandsPlayed", resourceCulture);
            }
        }
        
        public static string HudEditor {
            get {
                return ResourceManager.GetString("HudEditor", resourceCulture);
            }
        }
        
        public static string ImportButton {
            get {
                return ResourceManager.GetString("ImportButton", resourceCulture);
            }
        }
        
        public static string ImportFile {
            get {
                return ResourceManager.GetString("ImportFile", resourceCulture);
            }
        }
        
        public static string ImportFolderButton {
            get {
                return ResourceManager.GetString("ImportFolderButton", resourceCulture);
            }
        }
        
        public static string ImportProfilesDialogMsg {
            get {
                return ResourceManager.GetString("ImportProfilesDialogMsg", resourceCulture);
            }
        }
        
        public static string IsNotDetected {
            get {
                return ResourceManager.GetString("IsNotDetected", resourceCulture);
            }
        }
        
        public static string LighImportConsistencyWarning {
            get {
                return ResourceManager.GetString("LighImportConsistencyWarning", resourceCulture);
            }
        }
        
        public static string LightImportOperationDescription {
            get {
                return ResourceManager.GetString("LightImportOperationDescription", resourceCulture);
            }
        }
        
        public static string LoadingDatabases {
            get {
                return ResourceManager.GetString("LoadingDatabases", resourceCulture);
            }
        }
        
        public static string LoadingHandHistories {
            get {
                return ResourceManager.GetString("LoadingHandHistories", resourceCulture);
            }
        }
        
        public static string LoadingHandHistoriesIntoDb {
            get {
                return ResourceManager.GetString("LoadingHandHistoriesIntoDb", resourceCulture);
            }
        }
        
        public static string LoadingPlayersBaseStats {
            get {
                return ResourceManager.GetString("LoadingPlayersBaseStats", resourceCulture);
            }
        }
        
        public static string MarkedHands {
            get {
                return ResourceManager.GetString("MarkedHands", resourceCulture);
            }
        }
        
        public static string MarkHand {
            get {
                return ResourceManager.GetString("MarkHand", resourceCulture);
            }
        }
        
        public static string OutDated {
            get {
                return ResourceManager.GetString("OutDated", resourceCulture);
            }
        }
        
        public static string Players {
            get {
                return ResourceManager.GetString("Players", resourceCulture);
            }
        }
        
        public static string PopupEditor {
            get {
                return ResourceManager.GetString("PopupEditor", resourceCulture);
            }
        }
        
        public static string PreparingDatabase {
            get {
                return ResourceManager.GetString("PreparingDatabase", resourceCulture);
            }
        }
        
        public static string Purchase {
            get {
                return ResourceManager.GetString("Purchase", resourceCulture);
            }
        }
        
        public static string RangeResearchLicenseMsg {
            get {
                return ResourceManager.GetString("RangeResearchLicenseMsg", resourceCulture);
            }
        }
        
        public static string RegistrationSuccessMsg {
            get {
                return ResourceManager.GetString("RegistrationSuccessMsg", resourceCulture);
            }
        }
        
        public static string RollBack {
            get {
                return ResourceManager.GetString("RollBack", resourceCulture);
            }
        }
        
        public static string SavingStatsIntoDatabase {
            get {
                return ResourceManager.GetString("SavingStatsIntoDatabase", resourceCulture);
            }
        }
        
        public static string SearchPlayers {
            get {
                return ResourceManager.GetString("SearchPlayers", resourceCulture);
            }
        }
        
        public static string SelectAnyOfTheFollowingDatabases {
            get {
                return ResourceManager.GetString("SelectAnyOfTheFollowingDatabases", resourceCulture);
            }
        }
        
        public static string SelectDatabase {
            get {
                return ResourceManager.GetString("SelectDatabase", resourceCulture);
            }
        }
        
        public static string SelectedActionIsLastPlayersActionsOnStreet {
            get {
                return ResourceManager.GetString("SelectedActionIsLastPlayersActionsOnStreet", resourceCulture);
            }
        }
        
        public static string SendsMessages {
            get {
                return ResourceManager.GetString("SendsMessages", resourceCulture);
            }
        }
        
        public static string SetHandHistoryInReplayerDialogMsg {
            get {
                return ResourceManager.GetString("SetHandHistoryInReplayerDialogMsg", resourceCulture);
            }
        }
        
        public static string StartGuideline {
            get {
                return ResourceManager.GetString("StartGuideline", resourceCulture);
            }
        }
        
        public static string StatisticsReady {
            get {
                return ResourceManager.GetString("StatisticsReady", resourceCulture);
            }
        }
        
        public static string UnmarkHand {
            get {
                return ResourceManager.GetString("UnmarkHand", resourceCulture);
            }
        }
        
        public static string UpdateDetails {
            get {
                return ResourceManager.GetString("UpdateDetails", resourceCulture);
            }
        }
        
        public static string UpToDate {
            get {
                return ResourceManager.GetString("UpToDate", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string WelcomToHand2Note {
            get {
                return ResourceManager.GetString("WelcomToHand2Note", resourceCulture);
            }
        }
        
        public static string YouCantCangePlayerDuringImport {
            get {
                return ResourceManager.GetString("YouCantCangePlayerDuringImport", resourceCulture);
            }
        }
        
        public static string YouMayImportFromFileOrDatabase {
            get {
                return ResourceManager.GetString("YouMayImportFromFileOrDatabase", resourceCulture);
            }
        }
    }
}
