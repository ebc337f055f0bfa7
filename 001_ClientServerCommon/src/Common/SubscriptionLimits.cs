/*
 * Three plain stake-cap fields with no protobuf attributes, unlike SubscriptionInfo.
 */
using ProtoBuf;

namespace ClientServerCommon
{
	public class SubscriptionLimits
	{
		public int NoLimitCashMaxBb;
		public int LimitCashMaxBb;
		public int MaxBuyin;
	}
}
