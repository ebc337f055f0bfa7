/*
 * Pairs a report filter with the file path it belongs to and gives the pair value equality over
 * both members. Equals(object) first requires the exact same runtime type, then defers to the
 * typed Equals, which compares Filter with object.Equals and FileName with ordinal string
 * equality. GetHashCode combines the same two members, so equal instances hash alike.
 * ReportFilterSavedAsEventArgs carries such a pair with a previous and a new path.
 */
using System;
using Common;

namespace ZenreVex.DataView.Reports
{
	public class ReportFilterSavedAsEventArgs
	{
		public ReportFilterFileInfo ReportFilterFileInfo;
		public string PreviousPath;
		public string NewPath;
	}
	
	public partial class ReportFilterFileInfo : IEquatable<ReportFilterFileInfo>
	{
		private ReportFilter _filter;
		private string _fileName;

		public ReportFilter Filter
		{
			get => _filter;
			set => _filter = value;
		}

		public string FileName
		{
			get => _fileName;
			set => _fileName = value;
		}

		public override string ToString()
		{
			return FileName ?? "no file name";
		}

		#region IEquatable
		
		public bool Equals(ReportFilterFileInfo other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			if (!object.Equals(Filter, other.Filter)) return false;
			return string.Equals(FileName, other.FileName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((ReportFilterFileInfo) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// A null member contributes 0, so an instance with a filter but no file name
				// hashes to the filter's hash times 397. Both members are settable, so changing
				// either one after the instance is placed in a hashed collection changes its hash.
				return ((Filter != null ? Filter.GetHashCode() : 0) * 397) ^ (FileName != null ? FileName.GetHashCode() : 0);
			}
		}
		
		#endregion
	}
}
