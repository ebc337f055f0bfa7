/*
 * Holds import settings serialized with protobuf through SingleFileObject, reached via the static
 * I, which loads once and then reuses the instance.
 */
using System;

using Common;

using ProtoBuf;


namespace ZenreVex.Import
{
	[Serializable]
	[ProtoContract]
	public class ConfigImport: SingleFileObject<ConfigImport>
	{
		#region Static Fields and Constants

		private static ConfigImport instance;

		public static int SavePlayersCacheIntervalSec;

		#endregion


		#region Constructors and Destructors
		static ConfigImport()
		{
			// 600 seconds.
			SavePlayersCacheIntervalSec = 10 * 60; // 10 min
		}

		#endregion


		#region Public Properties

		public static ConfigImport I
		{
			get
			{
				return instance ?? (instance = new ConfigImport().Load());
			}
		}

		#endregion

		#region Fields

		public const float MaxUsedMemoryLimit = 8000;
		public const float MinAvailableMemoryLimit = 300;

		/// <summary>
		/// Protobuf field numbers identify members in stored data, so changing them breaks reading
		/// existing files.
		/// </summary>
		[ProtoMember(1)]
		public int LastMonthsToImport;

		[ProtoMember(2)]
		public string LastImportDirectory;

		#endregion
	}
}
