namespace ZenreVex.Model
{
    public partial class Templatable<T>
    {
        /// <summary>A value taken from the template of id <paramref name="templateId"/>.</summary>
        public Templatable(int templateId)
        {
            TemplateId = templateId;
        }
    }
}
