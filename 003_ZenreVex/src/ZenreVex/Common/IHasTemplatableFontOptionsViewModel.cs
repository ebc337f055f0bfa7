using Common;

namespace ZenreVex.Common
{
    public partial interface IHasTemplatableFontOptionsViewModel
    {
        /// <summary>
        /// The font comes from a template; set to false, the content keeps the font it shows as its own value
        /// (as TemplatableViewModel does when its template is deleted).
        /// </summary>
        bool IsDefaultTemplateFont
        {
            get { return FontOptions.GetModel().TemplateId != 0; }
            set
            {
                if (!value && FontOptions.Value != null)
                    FontOptions.SetCustomValue(FontOptions.Value.GetModel().CloneByProto());
            }
        }
    }
}
