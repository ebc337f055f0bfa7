namespace ZenreVex.DataView
{
	public partial class BorderLogical
	{
		public BorderLogical()
		{
		}

		/// <summary>
		/// A border around the child's view (none when the child is null).
		/// </summary>
		public BorderLogical(FrameworkElementLogical child)
		{
			if (child != null)
				AddLogicalChild(child);
		}
	}
}
