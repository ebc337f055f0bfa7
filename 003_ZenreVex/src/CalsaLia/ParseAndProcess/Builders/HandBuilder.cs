/*
 * Declares a public class in this namespace with no fields, methods or state.
 */
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess.Builders
{
    public class HandBuilder
    {

    }
}
