/*
 * Extends ComboBox so that, once initialized, a neutral entry is placed first, and it starts
 * selected only when none of the other entries has its Property set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace ZenreVex.Common.Controls.CustomControls
{
    public class MultiBoolComboBox : ComboBox
    {
        private System.Collections.Generic.IEnumerable<MultiBoolComboBoxItem> BoolItems
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Items.Cast<MultiBoolComboBoxItem>(); }
        }

        private MultiBoolComboBoxItem comboboxItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // All runs before Insert, so the new entry is not counted; with no items All yields
            // true and the entry starts selected. Any item that is not a MultiBoolComboBoxItem
            // makes the cast throw.
            Items.Insert(0,
                comboboxItem =
                    new MultiBoolComboBoxItem
                    {
                        Content = ZenreVex.Properties.Common.DoesntMatter,
                        IsSelected = Items.Cast<MultiBoolComboBoxItem>().All(x => !x.Property)
                    });
        }
    }
}
