/*
 * Maps each stored config type to its file extension and to its directory under Directories.Root.
 * Both tables start with built-in entries, and AddExtension and SetRelativeDirectory can add or
 * change entries at runtime. Lookups use typeof(T) as a dictionary key, so a type with no entry
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Config;
using ZenreVex.Common;
using BaseFilter = ZenreVex.Model.Filter;
using Note = ZenreVex.DataModel.PlayerNotes;
using ExpressionStats = ZenreVex.Model.ExpressionStat;
using RangeReport = ZenreVex.RangeResearch.RangeReport;
using Alias = ZenreVex.Model.PlayerAlias;

namespace ZenreVex.Model
{
	public class PathsProvider
	{
		public static string PopupProfileExtension = ".profile";
		public static string HudProfileExtenion = ".hprofile";
		public static string FilterGroupsExtension = ".fgroup2";
		public static string FiltersDir = "\\Config\\Filters";
		public static string BinDirectory = "\\Config\\Deleted";
		/// <summary>
		/// Built once when the class initializes, so its value comes from Directories.Root at that
		/// moment. GetAbsoluteDir, in contrast, reads Root on each call.
		/// </summary>
		public static string MarkedHandsDir = Directories.Root + "\\MarkedHands";
		
		private static Dictionary<Type, string> extensionsMap = new Dictionary<Type, string>()
		{
			{ typeof(BaseFilter), ".filter2" },
			{ typeof(HudProfile), HudProfileExtenion },
			{ typeof(PopupProfile), PopupProfileExtension },
			{ typeof(FilterGroup), FilterGroupsExtension },
			{ typeof(Template<FontOptions>), ".tfont" },
			{ typeof(Template<CellBackground>), ".tbckd" },
			{ typeof(Template<BorderOptions>), ".tborder" },
			{ typeof(Note), ".h2nnote2" },
			{ typeof(QuickNote), ".qn" },
			{ typeof(ColorMarker), ".cm" },
			{ typeof(Badge), ".badge" },
			{ typeof(ExpressionStats), ".exst" },
			{ typeof(RangeReport), ".repinfo" },
			{ typeof(Alias), ".alias" }
		};
		
		/// <summary>
		/// Public and mutable, so a direct edit here changes what GetRelativeDir and GetAbsoluteDir
		/// return. Each path begins with a backslash because it is appended straight onto the root.
		/// </summary>
		public static Dictionary<Type, string> RelativeDirectories = new Dictionary<Type, string>()
		{
			{ typeof(BaseFilter), FiltersDir },
			{ typeof(FilterGroup), "\\Config\\FilterGroups" },
			{ typeof(PopupProfile), "\\Config\\Popup profiles" },
			{ typeof(HudProfile), "\\Config\\Hud profiles" },
			{ typeof(Template<FontOptions>), "\\Config\\Templates\\Fonts" },
			{ typeof(Template<CellBackground>), "\\Config\\Templates\\Backgrounds" },
			{ typeof(Template<BorderOptions>), "\\Config\\Templates\\Borders" },
			{ typeof(Note),"\\Notes"},
			{ typeof(QuickNote), "\\Config\\QuickNotes" },
			{ typeof(ColorMarker), "\\Notes\\ColorMarkers" },
			{ typeof(Badge), "\\Config\\Badges" },
			{ typeof(ExpressionStats), "\\Config\\ExpressionStats" },
			{ typeof(RangeReport), "\\Config\\RangeReports" },
			{ typeof(Alias), "\\Config\\Aliases" }
		};

		/// <summary>
		/// Appends 'l' to the normal extension, so Filter's ".filter2" becomes ".filter2l".
		/// </summary>
		public static string GetExtensionLocked<T>()
		{
			return GetExtension<T>() + 'l';
		}
		
		public static void AddExtension<T>(string extension)
		{
			extensionsMap.AddOrSet(typeof(T), extension);
		}

		public static void SetRelativeDirectory<T>(string dir)
		{
			RelativeDirectories.AddOrSet(typeof(T), dir);
		}

		/// <summary>
		/// Matching is on the exact type. A subclass of a registered type has no entry of its own
		/// and throws unless it is added.
		/// </summary>
		public static string GetExtension<T>()
		{
			return extensionsMap[typeof(T)];
		}

		public static string GetRelativeDir<T>()
		{
			return RelativeDirectories[typeof(T)];
		}

		/// <summary>
		/// Joins the strings with no separator handling. For Filter, the result is Root followed by
		/// "\\Config\\Filters".
		/// </summary>
		public static string GetAbsoluteDir<T>()
		{
			return Directories.Root + RelativeDirectories[typeof(T)];
		}

	}
}
