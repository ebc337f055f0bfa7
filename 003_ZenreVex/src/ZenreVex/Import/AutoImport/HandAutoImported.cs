/*
 * Defines a Prism event whose payload is a parsed Hand.
 */
using ZenreVex.ParseAndProcess;
using Microsoft.Practices.Prism.Events;


namespace ZenreVex.Import
{
	public class HandAutoImported : CompositePresentationEvent<Hand> { }
}
