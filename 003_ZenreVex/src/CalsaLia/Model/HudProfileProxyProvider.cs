namespace ZenreVex.Model
{
	#region Using Directives

using global::Common;

using ZenreVex.Common;

#endregion
public partial class HudProfileProxyProvider : MultiEntityProxyProvider<HudProfile, PopupProxy>
	{
	}
}
