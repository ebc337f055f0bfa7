namespace ZenreVex.Model
{
	public partial class HudProfileProxyProvider
	{
		public HudProfileProxyProvider()
			: base(new PopupProxyConverter())
		{
		}
	}

	public partial class PopupProfileProxyProvider
	{
		public PopupProfileProxyProvider()
			: base(new PopupProxyConverter())
		{
		}
	}
}
