/*
 * Tracks a drag of a stat page item and, on release, moves it into the stat page under its center.
 * OnDragStarted must run first: it caches the enclosing popup item and page, the candidate items
 * whose popup has a selected stat page, and the dragged item's descendants. OnDragDelta uses those
 * caches to pick a target page into _intersectParent, flagging it with WantsReceiveItem and
 * clearing the flag on the other candidate pages. OnDragCompleted clamps the item into the
 * target's content area and re-parents it in one undo transaction. Delta and completion do nothing
 * unless their feature flags are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;


namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemDragObserver : IDragObserver
    {
	    private readonly StatPageItemViewModel _draggedItem;
	    /// <summary>
	    /// Descendants of the dragged item, excluded as targets so an item cannot be dropped into
	    /// itself.
	    /// </summary>
	    private List<object> _allHierarchyChildren;
	    private StatPageViewModel _oldParent;
	    private List<StatPageItemViewModel> _siblings;
	    private StatPageItemViewModel _parentPopupItem;
	    private StatPageViewModel _parentPopup;
	    /// <summary>
	    /// Target chosen by the latest OnDragDelta; null means the drop changes nothing.
	    /// </summary>
	    private StatPageViewModel _intersectParent;
	    private StatPageViewModel _canDrops;

        public void OnDragCompleted()
        {
	        if (!FeatureFlags.IsEnabled(456))
				return;
	        if (_intersectParent == null)
		        return;

	        var childParent = _intersectParent.FindParent<StatPageItemViewModel>();

			// Without an enclosing item the area is unbounded, so only the minimum of 2 limits the
			// position; otherwise the parent's bounds are shifted by its content gap.
			Rect parentBounds = childParent == null
		        ? new Rect(0, 0, double.PositiveInfinity, double.PositiveInfinity)
		        : childParent.GetBoundsRelativeToRoot().Shift(childParent.GetGapBetweenContent().Left,
		                                                      childParent.GetGapBetweenContent().Top);
			Rect boundsSelf = _draggedItem.GetBoundsRelativeToRoot();
	        double newX;
	        double newY;
			// Example: item at root X 150, content X 100 gives newX 50; with width 30 and parent
			// width 70, 50+30 > 60, so newX becomes 70-30-10 = 30.
			newX = Math.Max(2, boundsSelf.X - parentBounds.X);
			newY = Math.Max(2, boundsSelf.Y - parentBounds.Y);

	        if (newX + boundsSelf.Width > parentBounds.Width - 10)
		        newX = parentBounds.Width - boundsSelf.Width - 10;
	        if (newY + boundsSelf.Height > parentBounds.Height - 10)
		        newY = parentBounds.Height - boundsSelf.Height - 10;

	        // Math.Max runs again because the right and bottom clamps go below 2 when the item is
	        // nearly as large as the parent.
	        _draggedItem.SetBounds(new Rect(Math.Max(2, newX), Math.Max(2, newY),
											boundsSelf.Width, boundsSelf.Height));

	        // update parent
	        var parent = _draggedItem.Parent as StatPageViewModel;
	        // Removal and addition share one transaction so a single undo restores the old parent.
	        using (new UndoTransaction(parent.UndoRedoManager, ""))
	        {
		        parent.RemoveItem(_draggedItem);
		        _intersectParent.AddItem(_draggedItem, true).IsSelected = true;
	        }
	        _intersectParent.WantsReceiveItem = false;

        }

        public void OnDragStarted()
        {
            _parentPopupItem = _draggedItem.GetAllParents().OfType<StatPageItemViewModel>().FirstOrDefault();
            if (_parentPopupItem != null)
                _parentPopup = _parentPopupItem.GetAllParents().OfType<StatPageViewModel>().FirstOrDefault();

            // Last gives the outermost stat page among the item's ancestors.
            _oldParent = _draggedItem.GetAllParents().OfType<StatPageViewModel>().Last();

            _siblings = _oldParent.GetAllItems()
                .Where(x => x.Content is PopupViewModel                  //we remove items that are not popupviewmodel
                            && x.Content.Cast<PopupViewModel>().SelectedStatPage != null)//also statpage needs to be not null
                .ToList();

            // Reversed so the delta scan checks the items from the end of the list first and stops
            // at the first match.
            _siblings.Reverse();

            _allHierarchyChildren = _draggedItem.GetAllChildren().ToList();
        }

        public void OnDragDelta()
        {
	        if (!FeatureFlags.IsEnabled(460))
				return;

			Point draggedItemCenter = _draggedItem.GetBoundsRelativeToRoot().Center();
			_intersectParent = null;

			foreach (var sibling in _siblings.Where(stat_page_is_allowed_as_parent))
			{
				Rect visibleBounds = sibling.GetVisibleBoundsRelativeToRoot();
				var popup = sibling.Content.Cast<PopupViewModel>();
				if (!visibleBounds.Contains(draggedItemCenter))
					continue;
				if (popup.SelectedStatPage == null)
					continue;
				// Skips the page when the center lies inside any popup-holding item on its
				// selected stat page.
				if (!popup.SelectedStatPage.StatPageItems
				          .Where(i => i.Content is PopupViewModel)
				          .All(i => !i.Bounds.GetModel().Contains(draggedItemCenter)))
					continue;

				sibling.Content.Cast<PopupViewModel>().SelectedStatPage.WantsReceiveItem = true;
				_intersectParent = sibling.Content.Cast<PopupViewModel>().SelectedStatPage;
				break;
			}

			if (_parentPopupItem != null)
			{
				// Leaving the enclosing popup item (center past its width or height, or origin
				// below -10) overrides any sibling with the enclosing page.
				if (_draggedItem.Bounds.Center.X > _parentPopupItem.Bounds.Width ||
				    _draggedItem.Bounds.Center.Y > _parentPopupItem.Bounds.Height ||
				    _draggedItem.Bounds.X < -10 ||
				    _draggedItem.Bounds.Y < -10)
				{
					_intersectParent = _parentPopup;
					_intersectParent.WantsReceiveItem = true;
				}
			}

			(_siblings.Select(x => x.Content).Cast<PopupViewModel>().Select(x => x.SelectedStatPage))
			  .NotEqual(_intersectParent)
			  .ForEach(x => x.WantsReceiveItem = false);

            // update highlited bounds

            if (_parentPopup != _intersectParent && _parentPopup != null)
                _parentPopup.WantsReceiveItem = false;
        }

        /// <summary>
        /// Rejects the dragged item, its enclosing popup item and its descendants.
        /// </summary>
        private bool stat_page_is_allowed_as_parent( StatPageItemViewModel a )
        {
	        return a != _draggedItem && a != _parentPopupItem && !_allHierarchyChildren.Contains(a);
        }
	}
}
