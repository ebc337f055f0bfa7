namespace ZenreVex.DataModel
{
    /// <summary>
    /// Characteristic string of an entity: its name (a MultiEntity's Name), else its text.
    /// </summary>
    public partial class GetCharStrByName
    {
        public string GetCharString(object obj)
        {
            return obj is global::ZenreVex.Common.MultiEntity entity ? entity.Name : obj?.ToString();
        }
    }
}
