/*
 * Builds a settings form at runtime from the public instance fields of the type in ConfigType, one
 * row per field, with a Separator between rows. Each row is a DockPanel holding a label on the
 * left and, on the right, an editor chosen by the field's type and name suffix. Each editor is
 * bound two-way by the field's name, so it reads and writes whatever object is the DataContext.
 * ConfigType must be set before initialization, since OnInitialized reads it once and builds the
 * whole view then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Config
{
    public class ConfigAutoView : StackPanel
    {
        public static readonly DependencyProperty ConfigTypeProperty =
            DependencyProperty.Register("ConfigType", typeof (Type), typeof (ConfigAutoView),
                new PropertyMetadata(default(Type)));

        public Type ConfigType
        {
            get { return (Type) GetValue(ConfigTypeProperty); }
            set { SetValue(ConfigTypeProperty, value); }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // A field is skipped only when it carries AutoViewAttribute with IsIngored set; fields
            // without the attribute are always shown.
            ConfigType.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(x => !x.HasCustomAttribute<AutoViewAttribute>() || !x.GetCustomAttribute<AutoViewAttribute>().IsIngored)
                .ForEach(a =>
                {
                    // The separator goes before every row except the first, so three fields give
                    // three rows and two separators.
                    if (Children.Count > 0)
                    {
                        Children.Add(new Separator());
                    }
                    Children.Add(CreateStackPanelForItem(a).AlignToStretchCenter());
                });    
        }

        /// <summary>
        /// Branch order matters: bool wins first, then any name ending in "FontSize" (e.g.
        /// OppsFontSize) gets a combo before the generic int/double case could claim it. A field
        /// matching no branch, such as a string not ending in "Brush", throws
        /// NotImplementedException.
        /// </summary>
        private DockPanel CreateStackPanelForItem(System.Reflection.FieldInfo field)
        {
            FrameworkElement labelElement = AddLabelToStackPanel(field.Name).AlignLeftCenter();

            DockPanel.SetDock(labelElement, Dock.Left);
            var dockPanel = new DockPanel();
            dockPanel.Children.Add(labelElement);

            if (field.FieldType == typeof (bool))
            {
                var switchView = new ToggleButton().AlignRightCenter().WithMargin(20, 0, 16, 0).WithDock(Dock.Right);
                switchView.Style = (Style)Application.Current.FindResource("SwitchStyle");
                switchView.SetBinding(ToggleButton.IsCheckedProperty, new Binding() { Path = new PropertyPath(field.Name), Mode = BindingMode.TwoWay });
                dockPanel.Children.Add(switchView);
            }
            else if (field.Name.EndsWith("FontSize"))
            {
                // Size-named fields must be double because the combo's items are doubles and its
                // SelectedItem is bound to the field.
                if (field.FieldType != typeof(double))
                    throw new InvalidOperationException(string.Format("Type of {0} should be double", field.Name));
                var combo = new ComboBox().AlignRightCenter().WithMargin(20, 0, 0, 0).WithDock(Dock.Right);
                combo.ItemsSource = new List<double> { 7, 9, 10, 11, 12, 14, 16, 18, 24, 30, 36, 42 };
                combo.SetBinding(Selector.SelectedItemProperty, new Binding() { Path = new PropertyPath(field.Name), Mode = BindingMode.TwoWay });
                dockPanel.Children.Add(combo);
            }
            else if (field.FieldType == typeof(int) ||
                field.FieldType == typeof(double))
            {
                
                var txtBox = new TextBox().AlignRightCenter().WithMargin(20, 0, 0, 0).WithDock(Dock.Right);
                // The behaviour enabled here must match the ValueProperty bound below, so int
                // fields use the Int pair and double fields the Double pair.
                if(field.FieldType == typeof(double))
                    DoubleTextBoxBehavior.SetEnable(txtBox, true);
                else if(field.FieldType == typeof(int))
                    IntTextBoxBehavior.SetEnable(txtBox, true);
                // PropertyChanged pushes each edit to the source as it is typed instead of waiting
                // for focus to leave the box.
                txtBox.SetBinding(field.FieldType == typeof(double) ? (DependencyProperty)DoubleTextBoxBehavior.ValueProperty : IntTextBoxBehavior.ValueProperty,
                    new Binding() { Path = new PropertyPath(field.Name), Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                txtBox.MinWidth = 25;
                // The check ignores case, so names ending in "InBB" or "inbb" both get the "bb"
                // unit text after the box.
                if (field.Name.ToLower().EndsWith("inbb"))
                {
                    dockPanel.Children.Add(new StackPanel { Orientation = Orientation.Horizontal }
                        .WithChildren(
                            txtBox.AlignLeftCenter(),
                            new TextBlock()
                            {
                                Text = "bb",
                            }.AlignLeftCenter().WithMargin(8, 0, 0, 0))
                        .WithDock(Dock.Right).AlignRightCenter());
                }
                else
                {
                    dockPanel.Children.Add(txtBox);
                }
            }
            else if (field.FieldType == typeof(string) && field.Name.EndsWith("Brush"))
            {
                var color = new ColorPickerView().AlignRightCenter().WithMargin(20, 0, 0, 0).WithDock(Dock.Right);
                // The colour picker takes the field's value as its DataContext rather than binding
                // a single value property.
                color.SetBinding(FrameworkElement.DataContextProperty, field.Name);
                dockPanel.Children.Add(color);
            }
            else
            {
                throw new NotImplementedException();
            }

            return dockPanel;
        }

        /// <summary>
        /// The label text comes from a static Properties.Resources entry named exactly like the
        /// field, which must exist. An entry named field + "Description" is optional; when present,
        /// a help icon showing it as a tooltip is added beside the label.
        /// </summary>
        private FrameworkElement AddLabelToStackPanel(string name)
        {
            Type type = typeof(Properties.Resources);
            TextBlock lbl = new TextBlock()
            {
                Text = (string)type.GetProperty(name).GetValue(null, null),
            };
            System.Reflection.PropertyInfo prop = type.GetProperty(name + "Description");
            if (prop != null)
            {
                return new StackPanel { Orientation = Orientation.Horizontal }
                    .WithChildren(lbl,
                            new HelpToolTip()
                            {
                                ToolTip = prop.GetValue(null, null),
                            }.WithMargin(4, 0, 0, 0).AlignLeftCenter()
                            );    
            }

            return lbl;
        }
    }
}
