/*
 * Declares a Prism event type whose published payload is a Hand.
 */
using ZenreVex.ParseAndProcess;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.MarkedHands
{
	public class HandMarked : CompositePresentationEvent<Hand>
	{
	}
}
