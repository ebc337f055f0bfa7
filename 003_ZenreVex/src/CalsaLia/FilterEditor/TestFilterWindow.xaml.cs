using ObteTia;

namespace ZenreVex.FilterEditor
{
	public partial class TestFilterWindow : MaterialWindow
	{
	}
}
