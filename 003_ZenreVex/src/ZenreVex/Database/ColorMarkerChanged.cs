/*
 * Declares a Prism event that carries a PlayerColorMarker as its payload.
 */
using ZenreVex.Model;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    public class ColorMarkerChanged : CompositePresentationEvent<PlayerColorMarker>
    {
    }
}
