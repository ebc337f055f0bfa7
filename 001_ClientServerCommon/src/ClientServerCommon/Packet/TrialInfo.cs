/*
 * Protobuf trial state with an active flag and an end date.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Common;
using ProtoBuf;

namespace ClientServerCommon
{
	[ProtoContract]
	public class TrialInfo
	{
		[ProtoMember(1)]
		public bool IsActive;

		[ProtoMember(2)]
		public DateTime DateEnds;

		/// <summary>
		/// Computed, not serialized: DateTime.Now minus DateEnds in days, so an end date three days
		/// in the past gives 3.0 and a future one gives a negative value.
		/// </summary>
		public double DaysLeft => (DateTime.Now - DateEnds).TotalDays;
	}
}
