/*
 * Declares a control type with no members beyond those it inherits from Control.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
	public class RangeView : Control
	{
	}
}
