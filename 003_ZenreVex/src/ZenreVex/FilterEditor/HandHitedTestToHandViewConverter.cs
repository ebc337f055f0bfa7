/*
 * Turns a HandHitedTest binding value into a HandView of its hand with the matched player
 * selected. The value is cast directly, so any other type throws.
 */
using System.Windows;

using Common;

using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public class HandHitedTestToHandViewConverter : MarkupConverter
	{
		#region Public Methods and Operators

		public override object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			HandHitedTest handHitedTest = (HandHitedTest)value;
			return new DataView.HandView(DataView.HandViewProps.Create(handHitedTest.Hand)
				.Player(handHitedTest.HitedPlayer)
				.Build()
			);
		}

		#endregion
	}
}
