/*
 * Picks the adorner template shown while dragging: the single-entity template or the
 * multi-selection template, decided from the drag source's payloads.
 */
using Common;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace ZenreVex.Common
{
    public class MultiEntityDragDropAdornerConverter : MarkupConverter
    {
        public DataTemplate EntityTemplate { get; set; }
        public DataTemplate MultiSelectionTemplate { get; set; }

        #region Public methods

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any payload that is a list of at most one item selects EntityTemplate; e.g. payloads
            // [3-item list, 1-item list] give EntityTemplate, while payloads with no lists give
            // MultiSelectionTemplate.
            return
                value.
                Cast<IMultipleDragSource>().
                GetDragDatas()
                .Any(x => x is IList && x.Cast<IList>().Count <= 1) ? EntityTemplate : MultiSelectionTemplate;
        }
        #endregion
    }
}
