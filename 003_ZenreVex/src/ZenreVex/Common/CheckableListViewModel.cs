/*
 * Presents a fixed list of candidates as checkable rows, with the rows checked for the entries
 * found in the model. A change to any row's check rebuilds the selected list. From that list it
 * updates SelectionContent, through the supplied delegate, and IsAllItemsSelected, and each of
 * those setters raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Common
{
    public class CheckableListViewModel<T> : ViewModelBase<List<T>>
    {
        readonly List<T> allItems;
        readonly Func<List<T>, object> getSelectionContent;

        List<CheckableItem<T>> items;
        object selectionContent;
        bool isAllItemsSelected;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckableListViewModel(List<T> model, List<T> allItems, Func<List<T>, object> getSelectionContent
            , bool setModel = true, object parent = null) : base(model,false,parent)
        {
            // Both fields have to be set before SetModel runs, because SetModel reads them.
            this.allItems = allItems;
            this.getSelectionContent = getSelectionContent;
            this.SetModel(model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(List<T> model)
        {
            // A fresh row is made for every entry of allItems, so the rows always follow allItems
            // order, whatever the order of the model.
            this.Items = this.allItems.Select(x => new CheckableItem<T>
            {
                IsChecked = model.Contains(x),
                Item = x
            }).ToList();

            // Handlers are attached only after the rows are built, so setting IsChecked in the
            // initializer raises nothing during construction.
            foreach (var item in Items)
            {
                item.IsCheckedChanged += this.OnItemCheckedChanged;
            }

            this.SelectionContent = this.getSelectionContent(model);
            // With 4 candidates and a model of 4 entries this is true, and with 3 entries it is
            // false.
            this.IsAllItemsSelected = model.Count == this.allItems.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<T> GetModel(List<T> model)
        {
            // The argument is ignored, and the result is the checked rows in allItems order.
            return Items
                .Where(x => x.IsChecked)
                .Select(x => x.Item).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemCheckedChanged(CheckableItem<T> item)
        {
            var text = GetModel();

            this.SelectionContent = this.getSelectionContent(GetModel());
            // If 3 of 4 rows are checked, the flag goes false, and checking the fourth sets it
            // true.
            this.IsAllItemsSelected = text.Count == this.allItems.Count;
        }

        public List<CheckableItem<T>> Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.items;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.items = value; }
        }

        public object SelectionContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.selectionContent;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selectionContent = value; 
                this.RaisePropertyChanged("SelectionContent");
            }
        }

        public bool IsAllItemsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isAllItemsSelected;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isAllItemsSelected = value; this.RaisePropertyChanged("IsAllItemsSelected");
            }
        }
    }
}
