namespace ZenreVex.Model
{
	#region Using Directives

using global::Common;

using ZenreVex.Common;

#endregion
public class HudProfileProxyProvider : MultiEntityProxyProvider<HudProfile, PopupProxy>
	{
	}
}
