/*
 * Preflop range export formats, numbered from 1 so that SimplePostflop is 1, PioSolver 2 and
 * CardrunnersEV 3.
 */
#pragma warning disable 1591
namespace ZenreVex.DataView.Services
{
    using ZenreVex.Poker;
    using System.Collections.Generic;
    using System.Text;

    public enum ExportPreflopRangeFormats
    { 
        SimplePostflop = 1,
        PioSolver,
        CardrunnersEV
    }
}
#pragma warning restore 1591
