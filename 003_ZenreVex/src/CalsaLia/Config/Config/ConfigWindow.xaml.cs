/*
 * Settings window whose parameterless constructor chains with a null view model.
 */
using Common;
using ZenreVex.Common;
using ObteTia;

namespace ZenreVex.Config
{
	public partial class ConfigWindow : MaterialWindow
	{
		public ConfigWindow() : this((ConfigViewModel)null)
		{
		}
	}
}
