/*
 * Turns case and opportunity counts into a percentage plus display text formatted by the data-view
 * configuration.
 */
namespace ZenreVex.DataView
{
	using global::Common;
	using ZenreVex.Config;
	using ZenreVex.DataModel;
	using ZenreVex.Model;
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	public class StatValueHelper
	{
		public static StatValue GetStatValue(int cases, int opps)
		{
			StatValue result = new StatValue()
			{
				Cases = cases,
				Opps = opps
			};

			// No opportunities leave Value unset and show "--".
			if (opps == 0)
			{
				result.ValueString = "--";
			}
			else
			{
				result.Value = ((double)cases / opps) * 100;
				// A value within 1e-6 of 100 shows as "99" when Display99InsteadOf100 is on.
				if (ConfigDataViewGeneral.I.Display99InsteadOf100 && result.Value.Value.IsAlmostEqual(100, 1e-06))
				{
					result.ValueString = "99";
				}
				else
				{
					double? value = result.Value;
					double maxValue = ConfigDataViewGeneral.I.MaxValueToDisplayOneDecimal;

					// At or below MaxValueToDisplayOneDecimal one decimal is kept, above it a
					// whole number; 1 of 3 gives "33.3" under a threshold of 50.
					if (value.GetValueOrDefault() <= maxValue & value.HasValue)
					{
						result.ValueString = Math.Round(result.Value.Value, 1).ToString(CultureInfo.InvariantCulture);
					}
					else
					{
						result.ValueString = Math.Round(result.Value.Value).ToString(CultureInfo.InvariantCulture);
					}
				}
			}

			return result;
		}
	}
}
