using ZenreVex;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Model
{
	/// <summary>
	/// Hold Popup content
	/// </summary>
	[ProtoContract]
	public partial class PopupProfile : MultiEntity, IHasPopup
	{
		#region Properties

		/// <summary>
		/// Hold Popup content
		/// </summary>
		[ProtoMember(1)]
		public Popup Popup { get; set; }
		#endregion
	}
}
