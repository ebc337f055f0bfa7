/*
 * Produces an object's characteristic string by returning its ToString result.
 */
namespace ZenreVex.DataModel
{
    public class GetCharStrByToString : IGetCharacterticString
    {
        public string GetCharString(object obj)
        {
            return obj.ToString();
        }
    }
}
