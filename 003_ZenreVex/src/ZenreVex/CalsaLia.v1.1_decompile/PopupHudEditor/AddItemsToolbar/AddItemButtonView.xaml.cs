/*
 * A WPF user control for one "add item" toolbar button. It exposes an icon path, a title and a
 * command as dependency properties, so markup can set them through bindings or styles. The
 * properties are registered once in the static constructor, each with a null default, and the
 * instance constructor loads the control's XAML.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace ZenreVex.PopupHudEditor.AddItemsToolbar;

/// <summary>
/// Interaction logic for AddItemButtonView.xaml
/// </summary>
public partial class AddItemButtonView : UserControl
{
	/// <summary>
	/// Each of these three fields is assigned only in the static constructor, and each CLR property
	/// below reads and writes through its matching field.
	/// </summary>
	public static readonly DependencyProperty IconPathProperty;

	public static readonly DependencyProperty TitleProperty;

	public static readonly DependencyProperty CommandProperty;

	public string IconPath
	{
		get
		{
			return (string)GetValue(IconPathProperty);
		}
		set
		{
			SetValue(IconPathProperty, value);
		}
	}

	public string Title
	{
		get
		{
			return (string)GetValue(TitleProperty);
		}
		set
		{
			SetValue(TitleProperty, value);
		}
	}

	public ICommand Command
	{
		get
		{
			return (ICommand)GetValue(CommandProperty);
		}
		set
		{
			SetValue(CommandProperty, value);
		}
	}

	public AddItemButtonView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// A static constructor runs before the first instance exists, so the fields are set before any
	/// getter calls GetValue.
	/// </summary>
	static AddItemButtonView()
	{
		// A null default means that an unset IconPath, Title or Command reads back as null through
		// its wrapper.
		IconPathProperty = DependencyProperty.Register("IconPath", typeof(string), typeof(AddItemButtonView), new PropertyMetadata(null));
		TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(AddItemButtonView), new PropertyMetadata(null));
		CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(AddItemButtonView), new PropertyMetadata(null));
	}
}
