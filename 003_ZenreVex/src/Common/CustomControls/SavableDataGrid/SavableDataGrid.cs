/*
 * Keeps a WPF DataGrid's per-column sort direction, width and display order in a two-way bindable
 * collection, and restores them onto the columns when that collection is set from outside. Each
 * column carries an attached string id. Saving snapshots every column into a fresh collection of
 * records keyed by that id. Applying matches records back to columns by that id. Saves happen
 * after a sort change, after a column reorder, or on mouse-up after a width change, and a flag
 * stops the grid re-applying its own snapshot.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
	public class SavableDataGrid : DataGrid
	{
		/// <summary>
		/// Attached id that pairs a column with its saved record; ApplySortInfo matches the two
		/// with string equality.
		/// </summary>
		public static readonly DependencyProperty ColumnInfoIdProperty =
			DependencyProperty.RegisterAttached("ColumnInfoId", typeof(string), typeof(SavableDataGrid), new PropertyMetadata(null));
		
		// Using a DependencyProperty as the backing store for ColumnInfo.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty ColumnInfoProperty =
			DependencyProperty.Register("ColumnInfo", typeof(ObservableCollection<ColumnInfo>), typeof(SavableDataGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ColumnInfoChanged)));
		
		public static string GetColumnInfoId(DependencyObject obj) {
			return (string)obj.GetValue(ColumnInfoIdProperty);
		}
		
		public static void SetColumnInfoId(DependencyObject obj, string value) {
			obj.SetValue(ColumnInfoIdProperty, value);
		}
		
		public ObservableCollection<ColumnInfo> ColumnInfo {
			get {
				return (ObservableCollection<ColumnInfo>)GetValue(ColumnInfoProperty);
			}
			set {
				SetValue(ColumnInfoProperty, value);
			}
		}

		protected override void OnInitialized(EventArgs e) {
			var sortDirectionPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(DataGridColumn.SortDirectionProperty, typeof(DataGridColumn));
			var sortDirectionChangedHandler = new EventHandler(OnSortDirectionChanged);
			var widthPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(DataGridColumn.WidthProperty, typeof(DataGridColumn));
			var widthPropertyChangedHandler = new EventHandler(OnWidthChanged);

			// Listeners are hooked on Loaded and unhooked on Unloaded, and only the columns
			// present at that moment are covered.
			Loaded += delegate {
				foreach (var column in Columns) {
					sortDirectionPropertyDescriptor.AddValueChanged(column, sortDirectionChangedHandler);
					widthPropertyDescriptor.AddValueChanged(column, widthPropertyChangedHandler);
				}
			};
			Unloaded += delegate {
				foreach (var column in Columns) {
					sortDirectionPropertyDescriptor.RemoveValueChanged(column, sortDirectionChangedHandler);
					widthPropertyDescriptor.RemoveValueChanged(column, widthPropertyChangedHandler);
				}
			};

			base.OnInitialized(e);
		}

		/// <summary>
		/// Skipped while SaveSortInfo assigns its own snapshot, since re-applying it would only
		/// write the same values back onto the columns and the sort.
		/// </summary>
		private static void ColumnInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
			var grid = (SavableDataGrid)sender;
			if (grid.isSavingSortInfo == false) {
				grid.ApplySortInfo();
			}
		}

		private void OnSortDirectionChanged(object sender, EventArgs e) {
			 SaveSortInfo();
		}

		/// <summary>
		/// Width changes fire repeatedly during a resize drag, so this only sets a flag and the
		/// save waits for the mouse-up below.
		/// </summary>
		private void OnWidthChanged(object sender, EventArgs e) {
			isColumnDragging = true;
		}

		protected override void OnColumnReordered(DataGridColumnEventArgs e) {
			SaveSortInfo();
			base.OnColumnReordered(e);
		}

		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e) {
			base.OnPreviewMouseLeftButtonUp(e);
			if (isColumnDragging) {
				isColumnDragging = false;
				SaveSortInfo();
			}
		}

		/// <summary>
		/// Sort descriptions are rebuilt from empty, and records with no matching column are
		/// skipped. The order of the records sets the sort priority of the descriptions they add.
		/// </summary>
		void ApplySortInfo() {
			Items.SortDescriptions.Clear();

			foreach (var sortInfo in ColumnInfo) {
				var column = Columns.FirstOrDefault(x => sortInfo.ColumnId.Equals(GetColumnInfoId(x)));
				if (column == null) {
					continue;
				}
				sortInfo.Apply(column, Columns.Count, Items.SortDescriptions);
			}
		}

		public SavableDataGrid() {

		}
		
		void SaveSortInfo() {
			isSavingSortInfo = true;
			// A new collection is assigned rather than edited in place, so the change callback
			// runs and a two-way binding receives a new value.
			this.ColumnInfo = new ObservableCollection<ColumnInfo>(Columns.Select(x => new Common.ColumnInfo { ColumnId = GetColumnInfoId(x), SortDirection = x.SortDirection, DisplayIndex = x.DisplayIndex, WidthValue = x.Width.Value, WidthType = x.Width.UnitType }));
			isSavingSortInfo = false;
		}
		
		private bool isColumnDragging, isSavingSortInfo;
	}
	
	[ProtoBuf.ProtoContract]
	public class ColumnInfo {
		/// <summary>
		/// Each saved setting is applied only where the column lets the user change that setting.
		/// </summary>
		public void Apply(DataGridColumn column, int gridColumnCount, SortDescriptionCollection sortDescriptions) {
			if (column.CanUserResize) {
				column.Width = new DataGridLength(this.WidthValue, this.WidthType);
			}
			if (column.CanUserSort) {
				column.SortDirection = this.SortDirection;
				if (this.SortDirection.HasValue) {
					sortDescriptions.Add(new SortDescription(column.SortMemberPath, this.SortDirection.Value));
				}
			}
			if ((column.DisplayIndex != this.DisplayIndex) && column.CanUserReorder) {
				// Clamps the saved index into range: with 4 columns a saved index of 7 becomes 3,
				// and with 0 columns the last index is 0.
				var lastIndex = gridColumnCount != 0 ? gridColumnCount - 1 : 0;
				column.DisplayIndex = this.DisplayIndex <= lastIndex ? this.DisplayIndex : lastIndex;
			}
		}

		/// <summary>
		/// These protobuf field numbers identify the fields in serialized data, so changing them
		/// breaks reading data that was already saved.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
		public string ColumnId;
		[ProtoBuf.ProtoMember(2)]
		public ListSortDirection? SortDirection;
		[ProtoBuf.ProtoMember(3)]
		public int DisplayIndex;
		[ProtoBuf.ProtoMember(4)]
		public double WidthValue;
		[ProtoBuf.ProtoMember(5)]
		public DataGridLengthUnitType WidthType;
	}
}
