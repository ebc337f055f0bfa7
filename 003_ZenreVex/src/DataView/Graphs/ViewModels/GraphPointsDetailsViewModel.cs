/*
 * Wraps the readout rows in an ObservableCollection, built once from the given sequence when the
 * object is constructed. Setting Details later replaces the whole collection and notifies
 * bindings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common;

namespace ZenreVex.DataView
{
    public class GraphPointsDetailsViewModel : ObservableObject
    {
        private ObservableCollection<GraphPointDetailViewModel> _details;

        public GraphPointsDetailsViewModel(IEnumerable<GraphPointDetailViewModel> graphPointDetails)
        {
            Details = graphPointDetails.ToObservableCollection();
        }

        public ObservableCollection<GraphPointDetailViewModel> Details
        {
            get => _details;
            set
            {
                _details = value;
                RaisePropertyChanged(nameof(Details));
            }
        }
    }
}
