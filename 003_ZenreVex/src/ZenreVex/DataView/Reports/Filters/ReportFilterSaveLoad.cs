using System;
using Common;
using System.IO;

namespace ZenreVex.DataView.Reports
{
    /// <summary>
    /// Report filters save and load service
    /// </summary>
    public class ReportFilterSaveLoad : IReportFilterSaveLoad
    {
        /// <summary>
        /// Saves the report filter to its file, creating the directory if it doesn't exist
        /// </summary>
        public void Save(ReportFilterFileInfo filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            if (string.IsNullOrWhiteSpace(filter.FileName))
                throw new ArgumentException("ReportFilterFileInfo should have FileName until it can be saved");

            DirectoryHelper.CreateIfNotExists(DirectoryHelper.GetDirectoryAbsolutePath(filter.FileName));
            new SaveLoadObjectProto().TrySaveObject(filter.FileName, filter.Filter);
        }

        /// <summary>
        /// Loads the report filter from file if it exists or returns null otherwise
        /// </summary>
        public ReportFilterFileInfo Load(string path)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));
            if (!File.Exists(path))
                return null;
            var filter = new SaveLoadObjectProto().TryLoadObject<ReportFilter>(path);
            if (filter == null)
                return null;

            return new ReportFilterFileInfo(filter, path);
        }
    }
}
