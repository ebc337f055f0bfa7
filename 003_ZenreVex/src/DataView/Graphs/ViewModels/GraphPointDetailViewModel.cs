/*
 * One row of the hover readout, holding a label, a colour string and a formatted value. Only Value
 * raises PropertyChanged. GraphName and Brush are expected to be set at creation.
 */
using Common;

namespace ZenreVex.DataView
{
    public class GraphPointDetailViewModel : ObservableObject
    {
        private string _graphName;
        private string _brush;
        private string _value;

        public string GraphName
        {
            get => _graphName;
            set => _graphName = value;
        }

        public string Brush
        {
            get => _brush;
            set => _brush = value;
        }

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }
    }
}
