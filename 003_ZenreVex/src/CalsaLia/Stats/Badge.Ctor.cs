using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class Badge
    {
        /// <summary>
        /// A new badge (the badges editor's create command makes one): an empty expression, the default font and no
        /// border, which its view model and its view read.
        /// </summary>
        public Badge()
        {
            StatisticalExpression = new StatisticalExpression();
            Border = new BorderOptions();
            FontOptions = FontOptions.Default;
        }
    }
}
