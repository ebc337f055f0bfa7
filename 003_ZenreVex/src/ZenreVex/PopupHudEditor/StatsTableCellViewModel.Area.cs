namespace ZenreVex.PopupHudEditor
{
    using System;

    using ZenreVex.Common;
    using ZenreVex.Model;

    using HorizontalAlignment = System.Windows.HorizontalAlignment;
    using VerticalAlignment = System.Windows.VerticalAlignment;

    public partial class StatsTableCellViewModel
    {
        /// <summary>The text of a text cell, null for other contents.</summary>
        public string Text => (Content as TextCellContentViewModel)?.Text;

        /// <summary>The cell has been laid out by its view.</summary>
        public bool IsLoadedAndDisplayed => ActualWidth > 0 && ActualHeight > 0;

        public HorizontalAlignment HorizontalAlignment
        {
            get => (Content as IHasAlignment)?.HorizontalAlignment ?? Model.HorizontalAlignment;
            set => SetAlignment(value, VerticalAlignment);
        }

        public VerticalAlignment VerticalAlignment
        {
            get => (Content as IHasAlignment)?.VerticalAlignment ?? Model.VerticalAlignment;
            set => SetAlignment(HorizontalAlignment, value);
        }

        /// <summary>The (column, row) lies in the cell's span.</summary>
        public bool ContainsCell(int column, int row)
        {
            return Intersects(column, row);
        }

        /// <summary>The columns from..to all lie in the cell's span.</summary>
        public bool ContainsColumnsRange(int fromColumn, int toColumn)
        {
            return Column <= fromColumn && toColumn <= Column + ColumnSpan - 1;
        }

        /// <summary>The rows from..to all lie in the cell's span.</summary>
        public bool ContainsRowsRange(int fromRow, int toRow)
        {
            return Row <= fromRow && toRow <= Row + RowSpan - 1;
        }

        /// <summary>The other cell lies wholly inside this cell's span.</summary>
        public bool IsContains(StatsTableCellViewModel cell)
        {
            return ContainsColumnsRange(cell.Column, cell.Column + cell.ColumnSpan - 1)
                && ContainsRowsRange(cell.Row, cell.Row + cell.RowSpan - 1);
        }

        /// <summary>Empties the cell (undoable): an empty text takes the content's place.</summary>
        public void ClearCell()
        {
            SetContent(new TextCellContentViewModel(new TextCellContent(), UndoRedoManager, this, true));
        }

        /// <summary>What the Edit command does on this cell: edit the entity of its content, or null when there is none.</summary>
        public Action GetEditorFocusHandler()
        {
            var content = Content as IHasEditExecute;
            if (content == null) return null;
            return content.EditExecute;
        }

        /// <summary>What the Clone command does on this cell: clone the entity of its content, or null when there is none.</summary>
        public Action GetCloneFocusHandler()
        {
            var content = Content as IHasCloneExecute;
            if (content == null) return null;
            return () => content.CloneExecute();
        }

        /// <summary>The cell's style (font, background) was changed from outside: the views bound to it update.</summary>
        public void OnStyleChanged()
        {
            RaisePropertyChanged(nameof(Content));
            RaisePropertyChanged(nameof(Background));
        }
    }
}
