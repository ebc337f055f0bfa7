/*
 * Holds a cell background model whose default is "Transparent", plus a view model that edits it.
 * SetModel copies the background in and GetModel writes it back to a model. Colors chosen in the
 * color picker go into a short list of recent colors, which is mirrored into the shared
 * ConfigPopupHudEditor list and then saved. BadgeCellContent is a serializable badge cell with
 * alignment and an optional assigned popup. It collects the filter ids its badge's statistical
 * expression needs, and can add those of the assigned popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ProtoBuf;
using Common;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class CellBackground : IHasDefault<CellBackground>, IHasIsDefault
    {
        [ProtoMember(1)]
        public string Background;

        /// <summary>
        /// A new instance is built on every access, so a caller can change the returned object
        /// without altering the default.
        /// </summary>
        public static CellBackground Default => new CellBackground{ Background = "Transparent" };
        CellBackground IHasDefault<CellBackground>.Default() => Default;

        public void CopyFrom(CellBackground other)
        {
            Background = other.Background;
        }

        public bool IsDefault()
        {
            // Only the color string decides, so any background other than "Transparent" counts as
            // not default.
            return Default.Background == Background;
        }
    }

    public partial class CellBackgroundViewModel : ViewModelBase<CellBackground>, IHasChangedEvent<CellBackgroundViewModel>
    {
        private Action<CellBackgroundViewModel> _changed;
        private string _background;
        private System.Collections.ObjectModel.ObservableCollection<string> _lastSelectedColors;
        private ColorPickerViewModel _colorPicker;

        public event Action<CellBackgroundViewModel> Changed
        {
            add { _changed += value; }
            remove { _changed -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(CellBackground model)
        {
            Background = model.Background;

            // A color already among the recent ones is not pushed to the picker, so the picker's
            // selection is overwritten only for colors that are not in the list.
            if (LastSelectedColors.Contains(model.Background))
            {
                return;
            }

            ColorPicker.SelectedColor = model.Background;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CellBackground GetModel(CellBackground model)
        {
            model.Background = Background;
            return model;
        }

        public string Background
        {
            get { return _background; }
            set
            {
                _background = value;
                RaisePropertyChanged();
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> LastSelectedColors
        {
            get { return _lastSelectedColors; }
            set
            {
                _lastSelectedColors = value;
                RaisePropertyChanged();
            }
        }

        public ColorPickerViewModel ColorPicker
        {
            get { return _colorPicker; }
            set
            {
                _colorPicker = value;
                RaisePropertyChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CellBackground_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change is reported to Changed subscribers as the whole view model.
            _changed?.Invoke(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Save(string color)
        {
            LastSelectedColors.Add(color);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnColorChanged(string color)
        {
            Background = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Instance_SelectedColorChanged(ColorPickerViewModel viewModel)
        {
            var color = viewModel.SelectedColor;

            if (LastSelectedColors.Contains(color)) return;
            // Inserting at index 1 keeps the first entry where it is and places the new color
            // right after it. The list must already hold at least one item, because Insert at 1 on
            // an empty collection throws.
            LastSelectedColors.Insert(1, color);

            // The shared config list holds the same colors, but here the new color goes at the
            // front.
            PopupHudEditor.ConfigPopupHudEditor.I.LastSelectedBackgrounds.Insert(0, color);

            // Caps the list at six entries: with six colors already listed, the insert makes seven
            // and the last one is dropped, and the config list also loses its last entry.
            if (LastSelectedColors.Count > 6)
            {
                LastSelectedColors.RemoveAt(LastSelectedColors.Count - 1);
                PopupHudEditor.ConfigPopupHudEditor.I.LastSelectedBackgrounds.RemoveLast();
            }

            // Persists the updated recent colors; this step is skipped when the color was already
            // listed.
            PopupHudEditor.ConfigPopupHudEditor.I.Save();
        }
    }

    [ProtoContract]
    public partial class BadgeCellContent : ProtoObject, IHasFiltersToImport, IAlignable
    {
        [ProtoMember(1)]
        public Badge Badge;
        private System.Windows.HorizontalAlignment _horizontalAlignment;
        private System.Windows.VerticalAlignment _verticalAlignment;
        private int _assignedPopupId;
        private bool _isPopupAssigned;

        /// <summary>
        /// IsRequired makes protobuf-net write the alignment even when it equals the enum's default
        /// value.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public System.Windows.HorizontalAlignment HorizontalAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _horizontalAlignment;
            [MethodImpl(MethodImplOptions.NoInlining)] set => _horizontalAlignment = value;
        }
        [ProtoMember(3, IsRequired = true)]
        public System.Windows.VerticalAlignment VerticalAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _verticalAlignment;
            [MethodImpl(MethodImplOptions.NoInlining)] set => _verticalAlignment = value;
        }
        [ProtoMember(4)]
        public int AssignedPopupId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _assignedPopupId;
            [MethodImpl(MethodImplOptions.NoInlining)] set => _assignedPopupId = value;
        }
        [ProtoMember(5)]
        public bool IsPopupAssigned
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _isPopupAssigned;
            [MethodImpl(MethodImplOptions.NoInlining)] set => _isPopupAssigned = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            IEnumerable<int> filtersIds = Badge.StatisticalExpression.FiltersIds;
            // The popup is consulted only when it is marked as assigned, its id is nonzero, and
            // the caller allows it.
            if (IsPopupAssigned && AssignedPopupId != 0 && includeAssignedPopups)
            {
                var popup = AssignedPopupId.GetEntity<PopupProfile>();
                if (popup != null)
                    filtersIds = filtersIds.Concat(popup.Popup.GetFiltersToImport(false));
            }
            return filtersIds;
        }
    }
}
