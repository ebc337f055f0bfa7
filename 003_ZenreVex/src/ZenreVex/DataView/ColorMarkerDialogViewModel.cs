/*
 * Holds a player's color marker choice for a dialog: every ColorMarker set raises a property
 * change, which is forwarded to ColorMarkerChanged subscribers. The choice is written through
 * colorMarkersProvider only when the parent window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class ColorMarkerDialogViewModel : ObservableObject, IParentWindowClosingObserver
    {
        private IColorMarkersProvider colorMarkersProvider;
        private ColorMarker initialColorMarker;

        public NicknameRoom Player { get; set; }
        public GameTypeOption GameType { get; set; }
        public event Action<ColorMarker> ColorMarkerChanged;

        private ColorMarker colorMarker;
        public ColorMarker ColorMarker
        {
            get { return colorMarker; }
            set
            {
                colorMarker = value;
                RaisePropertyChanged("ColorMarker");
            }
        }

        public List<ColorMarker> AvailableColorMarkers { get; set; }

        public void OnParentWindowClosing()
        {
            // Saves only a real change. With no initial marker, any chosen marker is saved. With
            // an initial marker, a null choice or the same Id (initial 3, chosen 3) is skipped,
            // while a choice of 5 is saved. Clearing a marker to null is never written.
            if (initialColorMarker == null)
            {
                if (ColorMarker != null)
                    colorMarkersProvider.SetMarker(Player, ColorMarker);
            }
            else
            {
                if (ColorMarker == null || initialColorMarker.Id.Equals(ColorMarker.Id))
                    return;
                colorMarkersProvider.SetMarker(Player, ColorMarker);
            }
        }

        private void ColorMarkerDialogViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ColorMarker))
                return;

           ColorMarkerChanged?.Invoke(ColorMarker);
        }
    }
}
