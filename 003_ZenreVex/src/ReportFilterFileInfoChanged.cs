/*
 * Declares a Prism event whose type routes ReportFilterFileInfo payloads from publishers to
 * subscribers.
 */
using System.Runtime.CompilerServices;
using ZenreVex.DataView.Reports;
using Microsoft.Practices.Prism.Events;
namespace ZenreVex.DataView
{
    public class ReportFilterFileInfoChanged : CompositePresentationEvent<ReportFilterFileInfo>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportFilterFileInfoChanged()
        {
        }
    }
}
