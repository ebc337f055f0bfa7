namespace ZenreVex.Common.Infrastructure
{
    using System.Collections.ObjectModel;

    using global::Common;

    public partial class SyncObservableCollection<TIn, TOut>
    {
        /// <summary>
        /// Mirrors <paramref name="collection"/>: its items converted now, and every later change.
        /// </summary>
        public SyncObservableCollection(ObservableCollection<TIn> collection, IConverter<TIn, TOut> converter)
        {
            this.m_collection = collection;
            this.Converter = converter;

            foreach (TIn item in collection)
            {
                this.Add(converter.Convert(item));
            }

            collection.CollectionChanged += this.NewItemsCollectionCollectionChanged;
        }
    }
}
