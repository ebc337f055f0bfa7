namespace ZenreVex.Properties {
    using System;

    /// <summary>Strings of the configuration windows (databases, bet sizings, maintenance, expressions).</summary>
    public class Config {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Config() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZenreVex.Properties.Config", typeof(Config).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AreYouSureRemoveDatabase {
            get { return ResourceManager.GetString("AreYouSureRemoveDatabase", resourceCulture); }
        }

        public static string BetSizingsNotMore31 {
            get { return ResourceManager.GetString("BetSizingsNotMore31", resourceCulture); }
        }

        public static string CloseEditorWindows {
            get { return ResourceManager.GetString("CloseEditorWindows", resourceCulture); }
        }

        public static string ExpressionResultShouldBeBool {
            get { return ResourceManager.GetString("ExpressionResultShouldBeBool", resourceCulture); }
        }

        public static string ExpressionResultShouldBeNumeric {
            get { return ResourceManager.GetString("ExpressionResultShouldBeNumeric", resourceCulture); }
        }
    }
}
