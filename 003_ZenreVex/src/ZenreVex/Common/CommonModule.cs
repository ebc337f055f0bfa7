using Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Common
{
	/// <summary>
	/// Registers the program's shared editor services: the editors that open filters, stats and badges; and the
	/// service that writes hands to files (export, archive).
	/// </summary>
	public class CommonModule
	{
		public void Initialize()
		{
			Workflow.RegisterInstance<IMultiEntityDialogService>(new MultiEntityDialogService());
			Workflow.RegisterInstance<IMultiEntityEditorService<Filter>>(new FilterEditorSevice());
			Workflow.RegisterInstance<IMultiEntityEditorService<ExpressionStat>>(
				new MultiEntityEditorService<ExpressionStat, ExpressionStatViewModel>(x => new ExpressionStatViewModel(x)));
			Workflow.RegisterInstance<IMultiEntityEditorService<Badge>>(
				new MultiEntityEditorService<Badge, BadgeViewModel>(x => new BadgeViewModel(x)));
			Workflow.RegisterInstance(new HandsSaveService());
		}
	}
}
