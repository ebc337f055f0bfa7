namespace ZenreVex.Model
{
    public partial class ActionInFilter
    {
        /// <summary>An action of no type yet (the builders and deserialization fill it).</summary>
        public ActionInFilter()
        {
        }
    }
}
