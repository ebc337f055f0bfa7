/*
 * Describes WPF elements as plain objects that hold layout settings and build real controls when
 * asked. FrameworkElementLogical keeps a tree through Parent and Children. It offers chainable
 * setters for margin, alignment and grid cell, and SetProperties copies those settings onto a
 * built element. Each subclass overrides GetRootView to create its control, and may override
 * AddChild, RemoveChild and GetChildrenViews to work with that control's visual children. The base
 * versions of those three do nothing or yield nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.DataView
{
	public partial class BorderLogical : FrameworkElementLogical
	{
		/// <summary>
		/// Brush fields are strings resolved through BrushCache; a null value leaves the Border's
		/// existing brush as it is.
		/// </summary>
		public Thickness BorderThickness;
		public string BorderBrush;
		public string Background;

		/// <summary>
		/// Builds a fresh Border with all settings applied; children are attached separately
		/// through AddChild.
		/// </summary>
		public override FrameworkElement GetRootView()
		{
			return UpdateView(new Border());
		}

		/// <summary>
		/// A Border holds a single child, so each call replaces the previous one.
		/// </summary>
		public override void AddChild(FrameworkElement rootView, FrameworkElement child)
		{
			(rootView as Border).Child = child;
		}

		/// <summary>
		/// Can be re-run on an existing Border, which must be a Border or the cast throws.
		/// BorderThickness is always overwritten, while null brush strings skip their assignment.
		/// </summary>
		public FrameworkElement UpdateView(FrameworkElement view)
		{
			var border = (Border)view;

			if (BorderBrush != null)
				border.BorderBrush = BrushCache.Default.GetBrush(BorderBrush);

			border.BorderThickness = BorderThickness;

			if (Background != null)
				border.Background = BrushCache.Default.GetBrush(Background);

			SetProperties(border);

			return view;
		}
	}

	[ProtoContract]
	public abstract class FrameworkElementLogical
	{
		public FrameworkElementLogical Parent;

		public bool IsInitialized = false;
		public bool RequiresUpdate = false;
		public Thickness Margin;
		public VerticalAlignment VerticalAlignment;
		public HorizontalAlignment HorizontalAlignment;

		public List<FrameworkElementLogical> Children = new List<FrameworkElementLogical>();

		public int Column; //column in grid
		public int Row; //row in grid

		public int ColumnSpan = 1;
		public int RowSpan = 1;

		public bool IsRemovedFromVisualTree = false;

		/// <summary>
		/// Null when the element has no children.
		/// </summary>
		public FrameworkElementLogical FirstChild => Children.Count > 0 ? Children[0] : null;

		private FrameworkElement _rootView;
		public FrameworkElement RootView { get => _rootView; set => _rootView = value; }

		public abstract FrameworkElement GetRootView();

		/// <summary>
		/// Links both directions, setting the child's Parent and appending it to Children; the
		/// child is not removed from any earlier parent's list.
		/// </summary>
		public void AddLogicalChild(FrameworkElementLogical child)
		{
			child.Parent = this;
			Children.Add(child);
		}

		public virtual void AddChild(FrameworkElement rootView, FrameworkElement child)
		{

		}

		public virtual void RemoveChild(FrameworkElement rootView, FrameworkElement child)
		{

		}

		public virtual IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
		{
			yield break;
		}

		/// <summary>
		/// Column and Row are written only when above 0, and spans only when above 1, so default
		/// values leave the Grid attached properties untouched. For example, SetColumnRow(2, 0)
		/// results only in Grid.SetColumn(el, 2). Dock is applied only when it has a value.
		/// </summary>
		public T SetProperties<T>(T el) where T : FrameworkElement
		{
            el.Margin = Margin;
            el.VerticalAlignment = VerticalAlignment;
            el.HorizontalAlignment = HorizontalAlignment;

            if (Column > 0)
	            Grid.SetColumn(el, Column);

            if (Row > 0)
	            Grid.SetRow(el, Row);

            if (ColumnSpan > 1)
	            Grid.SetColumnSpan(el, ColumnSpan);

            if (RowSpan > 1)
	            Grid.SetRowSpan(el, RowSpan);

            if (Dock != null)
	            DockPanel.SetDock(el, Dock.Value);

			return el;
		}

		public virtual FrameworkElement UpdateRootView(FrameworkElement rootView)
		{
			return rootView;
		}

		public FrameworkElementLogical WithMargin(double left, double top = 0, double right = 0, double bottom = 0)
		{
			Margin = new Thickness(left, top, right, bottom);
			return this;
		}

		public FrameworkElementLogical AlignTopLeft()
		{
			VerticalAlignment = VerticalAlignment.Top;
			HorizontalAlignment = HorizontalAlignment.Left;

			return this;
		}

		public FrameworkElementLogical AlignToCenter()
		{
			VerticalAlignment = VerticalAlignment.Center;
			HorizontalAlignment = HorizontalAlignment.Center;

			return this;
		}

		/// <summary>
		/// Walks the tree depth first, returning each child before its descendants. With children B
		/// (which has child C) and D, it yields B, C, D.
		/// </summary>
		public IEnumerable<FrameworkElementLogical> GetAllChildren()
		{
			foreach (var childView in Children)
			{
				yield return childView;

				foreach (var child in childView.GetAllChildren())
					yield return child;
			}	
		}

		public virtual void PopulateRootView(FrameworkElement rootView)
		{


		}

		/// <summary>
		/// Stores the spans exactly as given; SetProperties later ignores spans of 1 or less.
		/// </summary>
		public FrameworkElementLogical SetColumnRow(int column, int row, int columnSpan = 1, int rowSpan = 1)
		{
			Column = column;
			Row = row;
			ColumnSpan = columnSpan;

			RowSpan = rowSpan;

			return this;
		}

		public Dock? Dock;
	}

	public class GridLogical : FrameworkElementLogical
	{
		public List<ColumnDefinitionLogical> Columns = new List<ColumnDefinitionLogical>();
		public List<RowDefinitionLogical> Rows = new List<RowDefinitionLogical>();

		/// <summary>
		/// Appends count definitions that share the same MinWidth; a count of 0 or less adds none.
		/// </summary>
		public void AddColumns(int count, double minWidth = 0)
		{
			for (int i = 0; i < count; i++)
				Columns.Add(new ColumnDefinitionLogical
				{
					MinWidth = minWidth
				});
		}

		public void AddRows(int count, double minHeight = 0)
		{
			for (int i = 0; i < count; i++)
				Rows.Add(new RowDefinitionLogical
				{
					MinHeight = minHeight
				});
		}

		/// <summary>
		/// Creates the Grid with one definition per entry in Columns and Rows; child views are not
		/// added here.
		/// </summary>
		public override FrameworkElement GetRootView()
		{
			var grid = new Grid();
			
			Columns.ForEach(x => grid.ColumnDefinitions.Add(x.ToColumnDefinition()));
			Rows.ForEach(x => grid.RowDefinitions.Add(x.ToRowDefinition()));

			return grid;
		}

		public override void AddChild(FrameworkElement rootView, FrameworkElement child)
		{
			(rootView as Grid).Children.Add(child);
		}

		public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
		{
			(rootView as Grid).Children.Remove(child);
		}

		public override IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
		{
			return (rootView as Grid).Children.Cast<FrameworkElement>();
		}
	}

	public class TextBlockLogical : FrameworkElementLogical
	{
		public string Text;
		public FontOptions FontOptions;

		/// <summary>
		/// Reuses an existing TextBlock, which must be one or the cast throws, and reapplies text,
		/// font options and layout settings.
		/// </summary>
		public override FrameworkElement UpdateRootView(FrameworkElement rootView)
		{
			var textBlock = (TextBlock)rootView;

			textBlock.Text = Text;

			return SetProperties(textBlock.WithFontOptions(FontOptions));
		}

		/// <summary>
		/// Font options are applied before the layout settings, and the result is passed on to
		/// SetProperties.
		/// </summary>
		public override FrameworkElement GetRootView()
		{
			return SetProperties(new TextBlock
			{
				Text = Text
			}.WithFontOptions(FontOptions));
		}
	}
}
