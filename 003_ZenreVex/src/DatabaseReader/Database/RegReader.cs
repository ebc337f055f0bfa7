/*
 * Fetches an IRegHelper from Workflow on first access and returns that same instance afterwards.
 */
using Common;

namespace ZenreVex.Database
{
    public class RegHelperProvider
    {
        static IRegHelper reg;

        public static IRegHelper Current
        {
            get
            {
                return reg ?? (reg = Workflow.Get<IRegHelper>());
            }
        }
    }
}
