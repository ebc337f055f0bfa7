/*
 * Defines a Prism event that carries a single int payload.
 */
using Microsoft.Practices.Prism.Events;


namespace ZenreVex.Import
{
	public class InitialAutoImportIterationCompleted : CompositePresentationEvent<int> { }
}
