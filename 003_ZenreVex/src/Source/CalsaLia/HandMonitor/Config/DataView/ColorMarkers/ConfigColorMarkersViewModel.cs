/*
 * Wraps a ConfigColorMarkers model for editing. SetModel builds a list of per-marker view models
 * from the model's markers, and GetModel writes the edited list back into the given model and
 * returns it.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public class ConfigColorMarkersViewModel:ConfigViewModelBase<ConfigColorMarkers>
    {
        private ListViewModel<Model.ColorMarker, Config.ColorMarkerViewModel> _colorMarkers;
        public ConfigColorMarkersViewModel(ConfigColorMarkers model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {

        }

        public override void SetModel(ConfigColorMarkers model)
        {
            // Each call creates a fresh UndoRedoManager, so this list starts with its own empty
            // undo history.
            ColorMarkers = new ListViewModel<Model.ColorMarker, Config.ColorMarkerViewModel>(model.ColorMarkers, new UndoRedoManager(), x => new Config.ColorMarkerViewModel(x, true, null));
        }

        public override ConfigColorMarkers GetModel(ConfigColorMarkers model)
        {
            model.ColorMarkers = ColorMarkers.GetModel();

            return model;
        }

        public ListViewModel<ColorMarker, ColorMarkerViewModel> ColorMarkers
        {
            get { return _colorMarkers; }
            set
            {
                _colorMarkers = value;
                // Notifies bindings because SetModel replaces the whole list object.
                RaisePropertyChanged("ColorMarkers");
            }
        }
    }
}
