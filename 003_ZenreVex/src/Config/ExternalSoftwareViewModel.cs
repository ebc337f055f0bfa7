/*
 * Holds a name and link pair using plain field-backed properties that raise no change
 * notification, so a bound view is not told when either value is set after it is shown.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Config
{
    public partial class ExternalSoftwareViewModel
    {
        private string name;

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { name = value; }
        }

        private string link;

        public string Link
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return link; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { link = value; }
        }
    }
}
