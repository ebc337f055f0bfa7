/*
 * Holds the newest known version string and its four numeric parts, which are all set together
 * through the VersionInfo setter. IsHigherOrEqual compares those parts with given numbers.
 * CurrentVersion reads the running executable's product version on each access, and IsUpToDate
 * compares it with NewestVersion.
 */
using System;
using Common;
using ClientServerCommon;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using ZenreVex.Common;

namespace ZenreVex
{
	public static class VersionProvider
	{
		public static string NewestVersion;
		/// <summary>
		/// First number is A in version A.B.C.D
		/// </summary>
		public static int FirstVersionNumber;
		public static int SecondVersionNumber;
		public static int ThirdVersionNumber;
		public static int FourthVersionNumber;
		public static Hand2NoteVersionInfo Version;

		/// <summary>
		/// Get current calsalia version
		/// </summary>
		public static string CurrentVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The path is built from the process working directory rather than the assembly
				// location.
				return FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + "\\calsalia.exe").ProductVersion;
			}
		}

		public static bool IsUpToDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Counts as up to date while no newest version has been set.
				return NewestVersion == null || CurrentVersion == NewestVersion;
			}
		}

		public static VersionInfo VersionInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				NewestVersion = value.CurrentVersion;
				Version = Hand2NoteVersionInfo.Parse(value.CurrentVersion);

				FirstVersionNumber = Version.FirstVersionNumber;
				SecondVersionNumber = Version.SecondVersionNumber;
				ThirdVersionNumber = Version.ThirdVersionNumber;
				FourthVersionNumber = Version.FourthVersionNumber;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHigherOrEqual(int first, int second, int third, int forth)
		{
			if (FirstVersionNumber != first)
				return FirstVersionNumber > first;
			if (SecondVersionNumber != second)
				return SecondVersionNumber > second;
			if (ThirdVersionNumber != third)
				return ThirdVersionNumber > third;
			return FourthVersionNumber >= forth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetUserFriendlyVersion(string version)
		{
			// Only one trailing ".0" is removed, so "1.2.0" gives "1.2" and "1.0.0" gives "1.0".
			if (version.EndsWith(".0"))
			{
				return version.Substring(0, version.Length - 2);
			}
			return version;
		}
	}
}
