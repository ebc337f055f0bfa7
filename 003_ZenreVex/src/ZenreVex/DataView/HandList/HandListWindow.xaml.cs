/*
 * Window that shows a list of hands, replacing its XAML-defined content with a hand list view
 * built from the given props.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
	public partial class HandListWindow : ObteTia.MaterialWindow
	{
		public HandListWindow(List<HandViewProps> hands)
		{
			InitializeComponent();
			
			Content = HandList.HandListView.Create(hands);
		}
	}
}
