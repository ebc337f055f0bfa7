using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Packages
{
	public partial class PopupStatBuilder
	{
		/// <summary>Builds stats into the context's table: the cursor and the stat changes start on that table.</summary>
		public PopupStatBuilder(StatBuilderContext context)
		{
			_context = context;
			_factory = Workflow.Get<Factory<Filter>>();
			Cursor = new StatsTableCursor { Table = context.Table };
			_statChanges = new StatChangesBuilder(context.Table);
		}

		/// <summary>Sets the display conditions of the whole table: those of the stat page item that holds it.</summary>
		public PopupStatBuilder TableDisplayOptions(DisplayOptions options)
		{
			_context.StatPageItem.DisplayOptions = options;
			return this;
		}
	}
}
