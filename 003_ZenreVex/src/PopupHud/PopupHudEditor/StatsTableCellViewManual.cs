/*
 * Builds a stats-table cell in code as a grid that layers an optional background border, a content
 * presenter, a selection or highlight border and an optional display-options marker, all driven by
 * a StatsTableCellViewModel taken from the DataContext. OnInitialized reads the view model,
 * subscribes to its PropertyChanged and to its Background's ValueChanged, and creates the first
 * children. Later view-model changes are routed by property name to handlers that add, remove or
 * update those children. Size changes are written back into the view model, and Unloaded detaches
 * both subscriptions.
 */
using Common;
using ZenreVex.DataView;
using ZenreVex.Common;
using ZenreVex.Model;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ZenreVex.PopupHudEditor
{
	public class StatsTableCellViewManual : SimpleGrid
	{
		private StatsTableCellViewModel _viewModel;

		/// <summary>
		/// The DataContext is read on first access and cached, so a later DataContext change is not
		/// seen; if it is not a StatsTableCellViewModel, every member access through ViewModel
		/// throws a NullReferenceException.
		/// </summary>
		private StatsTableCellViewModel ViewModel 
		{
			get { return _viewModel??(_viewModel=this.DataContext as StatsTableCellViewModel); }
		}

		private Border _selectionBorder;

		private Border _highlightBorder;

		private Rectangle _displayOptionsMarker;

		private ContentPresenter _contentPresenter;

        /// <summary>
        /// Holds the background and border layer; it exists and sits in Children only while
        /// OnBackgroundChanged decides one is needed, and is null otherwise.
        /// </summary>
        public Border RootBorder;

		/// <summary>
		/// These flags record whether each border is currently in Children, so a border is never
		/// added twice.
		/// </summary>
		private bool _isSelectionBorderShown;

		private bool _isHighlightBorderShown;

		
		/// <summary>
		/// The DataContext must already be set here, because ViewModel is used at once; the content
		/// presenter is added before OnBackgroundChanged so the background can be inserted beneath
		/// it.
		/// </summary>
		protected override void OnInitialized(EventArgs e1)
		{
			base.OnInitialized(e1);
			ViewModel.Background.ValueChanged += HandleBackgroundChanged;
			Unloaded += OnUnloaded;
			DragDropController.SetIsDropTarget(this, true);
			AllowDrop = true;
			_contentPresenter = new ContentPresenter();
			_contentPresenter.Margin = ViewModel.Padding;
			Children.Add(_contentPresenter);
			_contentPresenter.Content = ViewModel.Content;
            SizeChanged += OnSizeChanged;
            DragDropController.SetIsDragSource(this, true);
            // A Transparent brush, unlike a null one, makes the whole cell area hit-testable, so
            // drag and drop work outside the content too.
            Background=Brushes.Transparent;
			OnBackgroundChanged();
			MinWidth = ViewModel.MinWidth;
			MinHeight = ViewModel.MinHeight;
			ViewModel.PropertyChanged += OnViewModelPropertyChanged;
		}

		private void HandleBackgroundChanged(CellBackgroundViewModel obj)
		{
			OnBackgroundChanged();
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			ViewModel.ActualHeight =ActualHeight;
			ViewModel.ActualWidth =ActualWidth;
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property names are matched as literal strings, so they must equal the view model's
			// property names exactly.
			if (e.PropertyName == "IsFocused")
				OnIsFocusedChanged(ViewModel.IsFocused);
			else if (e.PropertyName == "IsSelected")
                OnIsSelectedChanged(ViewModel.IsSelected);
            else if (e.PropertyName == "Content")
                OnContentChanged(ViewModel.Content);
			else if (e.PropertyName == "IsDisplayOptionsMarkerShown")
				OnIsDisplayOptionsMarkerShownChanged();
			else if (e.PropertyName == "Padding")
				OnPaddingChanged();
			else if (e.PropertyName == "IsHighLighted")
				OnIsHighLightedChanged();
			else if (e.PropertyName == "Background")
				OnBackgroundChanged();
            else if (e.PropertyName == "BorderThickness")
                OnBackgroundChanged();
            else if (e.PropertyName == "ColumnSpan")
			{
				// A span change alters how the parent StatsTableGrid draws, so it is asked to
				// repaint; with no such parent nothing happens.
				var owner = this.FindParent<StatsTableGrid>();
                if (owner != null)
                    owner.InvalidateVisual();

            }
            else if (e.PropertyName == "RowSpan")
            {
                var owner = this.FindParent<StatsTableGrid>();
                if (owner != null)
                    owner.InvalidateVisual();

            }
            else if (e.PropertyName == "MinWidth")
                MinWidth = ViewModel.MinWidth;
            else if (e.PropertyName == "MinHeight")
                MinHeight = ViewModel.MinHeight;
        }

		private void OnIsHighLightedChanged()
		{
			// The highlight state reuses the selection-border path: true shows the selection
			// border, false hides it.
			OnIsSelectedChanged(ViewModel.IsHighLighted);
		}

		private void OnPaddingChanged()
		{
			_contentPresenter.Margin = ViewModel.Padding;
		}

		private void OnIsDisplayOptionsMarkerShownChanged()
		{
			// At most one marker is kept; hiding removes and drops it, so the next show builds a
			// new one with the current tooltip.
			if (ViewModel.IsDisplayOptionsMarkerShown)
			{
				if (_displayOptionsMarker==null)
				{
					_displayOptionsMarker = CreateDisplayOptionsMarker();
					Children.Add(_displayOptionsMarker);
				}
			}
			else
			{
				if (_displayOptionsMarker!=null)
				{
					Children.Remove(_displayOptionsMarker);
					_displayOptionsMarker = null;
				}
			}
		}

		/// <summary>
		/// Null content removes the presenter entirely; non-null content after that creates a new
		/// presenter appended at the end of Children.
		/// </summary>
		private void OnContentChanged(ViewModelBase content)
		{
			if (content!=null)
			{
				if (_contentPresenter==null)
				{
					_contentPresenter = new ContentPresenter();
					Children.Add(_contentPresenter);
				}
				_contentPresenter.Content = content;
			}
			else if (_contentPresenter!=null)
			{
				Children.Remove(_contentPresenter);
				_contentPresenter = null;
			}
		}

		private void OnIsSelectedChanged(bool isSelected)
		{
			if (isSelected)
			{
				ShowSelectionBorder();
			}
			else
			{
				HideSelectionBorder();
			}
		}

		/// <summary>
		/// Showing the highlight first removes the selection border; when focus is lost, the
		/// selection border returns if the cell is still selected.
		/// </summary>
		private void OnIsFocusedChanged(bool isFocused)
		{
			if (isFocused)
			{
				ShowHighlightBorder();
			}
			else
			{
				HideHighlightBorder();
				if (ViewModel.IsSelected)
				{
					ShowSelectionBorder();
				}
			}
		}

		/// <summary>
		/// isFocused only picks the fill: true fills with SelectedCellBrush, false leaves it
		/// hollow; ShowSelectionBorder passes true and ShowHighlightBorder passes false. The border
		/// ignores hit tests so clicks reach the cell, and ZIndex 100 draws it above the content.
		/// </summary>
		private Border CreateSelectionBorder(bool isFocused)
		{
			var selectionBorder = new Border
			{
				BorderThickness = ViewModel.SelectionBorderThickness,
				BorderBrush = (Brush)FindResource("Accent400"),
			};
			selectionBorder.Background = isFocused ? (Brush)FindResource("SelectedCellBrush") : null;
			selectionBorder.IsHitTestVisible = false;
			//Добавляется привязка к свойству SelectionBorderThickness для возможности обновления толщины границы выделенного бокса при изменении ViewModel.SelectionBorderThickness.
			selectionBorder.SetBinding(Border.BorderThicknessProperty, new Binding
			{
				Path = new PropertyPath("SelectionBorderThickness"),
				Source = DataContext,
				Mode = BindingMode.TwoWay
			});
			Panel.SetZIndex(selectionBorder, 100);
			return selectionBorder;
		}

		private Rectangle CreateDisplayOptionsMarker()
		{
            // An 11x11 square with margins of -5 on the top and right overhangs the cell's
            // top-right corner by 5 units in each direction.
            var rect = new Rectangle() 
			{ 
				Width = 11,
				Height = 11,
				Margin = new Thickness(0, -5, -5, 0),
				Fill = (Brush)FindResource("Accent400"),
				HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
				VerticalAlignment = System.Windows.VerticalAlignment.Top
			};
            if (ViewModel.IsDisplayOptionsHidden)
                rect.ToolTip = "Locked";
            else
                rect.ToolTip = new DisplayOptionsDescriptionView(ViewModel.DisplayOptions);

            // Raises this cell's item container, found through the nearest ItemsControl, to ZIndex
            // 1000 so the overhanging marker draws over neighbouring cells.
            Panel.SetZIndex(this.FindParent<ItemsControl>().ItemContainerGenerator.ContainerFromItem(DataContext).Cast<UIElement>(), 1000);
			return rect;
		}

		private void OnBackgroundChanged()
		{
            string brushImg = ViewModel.Background?.Value?.Background;

            // The layer is removed only when the background is "Transparent" or missing and the
            // thickness is default; a "Transparent" background with thickness 1 still keeps it.
            if ((ViewModel.Background?.Value?.Background == "Transparent" || brushImg == null)
                && ViewModel.BorderThickness.IsDefault() == true)
            {
                if (RootBorder != null)
                {
                    if (Children.Contains(RootBorder))
                    {
                        Children.Remove(RootBorder);
                    }
                    RootBorder = null;
                }
                return;
            }
            else
            {
                RootBorder = RootBorder ?? new System.Windows.Controls.Border();
                if (!Children.Contains(RootBorder))
                {
                    // Inserting at the presenter's index puts the background beneath the content;
                    // without a presenter it is appended last.
                    int idx = Children.Count;

                    if (_contentPresenter != null && Children.Contains(_contentPresenter))//если содержит графический блок лишения, то вставляем фон перед ним, чтобы не закрыл его.
                        idx = Children.IndexOf(_contentPresenter);

                    Children.Insert(idx, RootBorder);
                }
                // These bindings have no Source, so they resolve against the inherited
                // DataContext, which is the view model.
                RootBorder.SetBinding(System.Windows.Controls.Border.BackgroundProperty, new Binding("Background.Value.Background"));
                RootBorder.SetBinding(System.Windows.Controls.Border.BorderBrushProperty, new Binding("Border.Value.BorderBrush") { Converter = RootBorder_BorderStringConverter });

                // When the thickness reports default but a background is set, a 0.2 outline is
                // used instead of none.
                RootBorder.BorderThickness = ViewModel.BorderThickness.IsDefault() ? new System.Windows.Thickness(0.2) : ViewModel.BorderThickness;
            }
        }
        /// <summary>
        /// One converter instance is shared by the border-brush binding of every cell.
        /// </summary>
        private static global::Common.StringOrNullToBrushConverter RootBorder_BorderStringConverter=new global::Common.StringOrNullToBrushConverter();
		private void ShowSelectionBorder()
		{
			// The selection border is not added while the highlight border is shown, so the two
			// never appear together.
			if (!_isSelectionBorderShown && !_isHighlightBorderShown)
			{
				_selectionBorder = _selectionBorder ?? CreateSelectionBorder(true);
				Children.Add(_selectionBorder);
				_isSelectionBorderShown = true;
			}
		}

		private void HideSelectionBorder()
		{
			if (_isSelectionBorderShown && Children.Contains(_selectionBorder))
			{
				Children.Remove(_selectionBorder);
				_isSelectionBorderShown = false;
				// Dropping the reference makes the next show build a fresh border with current
				// resources.
				_selectionBorder = null;
			}
		}

		private void ShowHighlightBorder()
		{
			if (!_isHighlightBorderShown)
			{
				// Removes any selection border first, so only the highlight border is in Children.
				HideSelectionBorder();

				_highlightBorder = _highlightBorder ?? CreateSelectionBorder(false);
				Children.Add(_highlightBorder);
				_isHighlightBorderShown = true;
			}
		}

		private void HideHighlightBorder()
		{
			if (_isHighlightBorderShown && Children.Contains(_highlightBorder))
			{
				Children.Remove(_highlightBorder);
				_isHighlightBorderShown = false;
				_highlightBorder = null;
			}
		}

		/// <summary>
		/// Detaching here stops the view model's events from holding a reference to this cell once
		/// it leaves the tree.
		/// </summary>
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
			ViewModel.Background.ValueChanged -= HandleBackgroundChanged;
		}
	}
}
