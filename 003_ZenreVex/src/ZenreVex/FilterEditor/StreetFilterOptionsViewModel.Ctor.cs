namespace ZenreVex.FilterEditor
{
	using System.Collections.ObjectModel;
	using global::Common;
	using Common.UndoRedo.Zenmenia;
	using Model;
	using Poker;

	public partial class StreetFilterOptionsViewModel
	{
		/// <summary>
		/// The options of one street of a filter: its details and its action rows (with an empty row at the end).
		/// </summary>
		public StreetFilterOptionsViewModel(StreetFilterOptions model, Streets street, UndoRedoManager undoRedo)
			: base(model, false)
		{
			this.undoRedo = undoRedo;
			Street = street;
			IsPreflopStreet = street == Streets.Preflop;

			ActionRows = new ObservableCollection<ActionRowViewModel>();
			ActionRows.CollectionChanged += OnCollectionAndContentChanged;
			RemoveActionRowCommand = new RelayCommand<ActionRowViewModel>(RemoveActionRow);

			SetModel(model);
		}
	}
}
