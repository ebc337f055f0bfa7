using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace ZenreVex.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    public class RangeResearch
    {
        private static System.Resources.ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal RangeResearch()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("ZenreVex.Properties.RangeResearch", typeof(RangeResearch).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string BuildingData
        {
            get
            {
                return ResourceManager.GetString("BuildingData", resourceCulture);
            }
        }

        public static string BuildingReportDotted
        {
            get
            {
                return ResourceManager.GetString("BuildingReportDotted", resourceCulture);
            }
        }

        public static string CreateReport
        {
            get
            {
                return ResourceManager.GetString("CreateReport", resourceCulture);
            }
        }

        public static string CustomMarker
        {
            get
            {
                return ResourceManager.GetString("CustomMarker", resourceCulture);
            }
        }

        public static string EmptyDatabaseMsg
        {
            get
            {
                return ResourceManager.GetString("EmptyDatabaseMsg", resourceCulture);
            }
        }

        public static string FindingPlayers
        {
            get
            {
                return ResourceManager.GetString("FindingPlayers", resourceCulture);
            }
        }

        public static string OpeningDotted
        {
            get
            {
                return ResourceManager.GetString("OpeningDotted", resourceCulture);
            }
        }

        public static string PlayersFound
        {
            get
            {
                return ResourceManager.GetString("PlayersFound", resourceCulture);
            }
        }

        public static string PlayersLoaded
        {
            get
            {
                return ResourceManager.GetString("PlayersLoaded", resourceCulture);
            }
        }

        public static string PlayersProcessed
        {
            get
            {
                return ResourceManager.GetString("PlayersProcessed", resourceCulture);
            }
        }

        public static string RangeResearchName
        {
            get
            {
                return ResourceManager.GetString("RangeResearchName", resourceCulture);
            }
        }

        public static string RebuildAll
        {
            get
            {
                return ResourceManager.GetString("RebuildAll", resourceCulture);
            }
        }

        public static string ReportName
        {
            get
            {
                return ResourceManager.GetString("ReportName", resourceCulture);
            }
        }

        public static string SavingResults
        {
            get
            {
                return ResourceManager.GetString("SavingResults", resourceCulture);
            }
        }

        public static string VerifyExpressoinMsg
        {
            get
            {
                return ResourceManager.GetString("VerifyExpressoinMsg", resourceCulture);
            }
        }
    }
}
