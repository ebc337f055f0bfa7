/*
 * Resolves font options from a referenced font template or from custom options; TemplateId 0 means
 * custom, and a template id that resolves to no entity also falls back to CustomFontOptions.
 */
namespace ZenreVex.Model
{
	#region Using Directives

using ZenreVex.Common;

using ProtoBuf;

#endregion

[ProtoContract]
	public class TemplatableFontOptions
	{
		[ProtoMember(1)]
		public int TemplateId { get; set; }

		[ProtoMember(2)]
		public FontOptions CustomFontOptions;

		public FontOptions GetFontOptions()
		{
			if (TemplateId == 0)
			{
				return CustomFontOptions;
			}
			var templatedFont = TemplateId.GetEntity<TemplatedFont>();
			if (templatedFont == null)
			{
				return CustomFontOptions;
			}
			return templatedFont.FontOptions;
		}

		public void SetCustomFontOptions(FontOptions font)
		{
			CustomFontOptions = font;
			// Resetting the id makes GetFontOptions return this custom font.
			TemplateId = 0;
		}
	}
}
