/*
 * Empty class in the import namespace with no members or behaviour.
 */
namespace ZenreVex.Import
{
    public class GraphDataHelper
    {
    }
}
