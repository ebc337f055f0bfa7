/*
 * Maps the three currency units USD, EUR and GBP to their symbols; any other unit gets null from
 * ToAbbreviation and false from IsCurrency.
 */
using System;

namespace ZenreVex.DataView
{
	public static class AmountUnitsExtenstions
	{
		public static String ToAbbreviation(this AmountUnits units)
		{
			if (units == AmountUnits.USD)
			{
				return "$";
			}
			else if (units == AmountUnits.EUR)
			{
				return "€";
			}
			else if (units == AmountUnits.GBP)
			{
				return "£";
			}

			return null;
		}

		public static bool IsCurrency(this AmountUnits units)
		{
			return (units == AmountUnits.USD || units == AmountUnits.EUR || units == AmountUnits.GBP);
		}
	}
}
