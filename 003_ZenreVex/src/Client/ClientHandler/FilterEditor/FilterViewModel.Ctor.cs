using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
	public partial class FilterViewModel
	{
		public FilterViewModel(Filter model, bool setModel = true, object parent = null)
			: base(model, setModel, parent)
		{
			CreateCommands();
		}
	}
}
