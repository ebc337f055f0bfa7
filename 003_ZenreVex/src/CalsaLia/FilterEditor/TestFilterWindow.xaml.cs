using ObteTia;

namespace ZenreVex.FilterEditor
{
	public class TestFilterWindow : MaterialWindow
	{
	}
}
