namespace ZenreVex.Common
{
	public partial class PlayerAliasViewModel
	{
		public PlayerAliasViewModel(Model.PlayerAlias model) : base(model)
		{
			Title = ToString();
			PropertyChanged += PropertyChangedHandler;
			Players.CollectionChanged += PlayersCollectionChanged;
		}

		/// <summary>
		/// The alias was changed since it was loaded or saved
		/// </summary>
		public bool IsDirty
		{
			get => isDirty;
			set { isDirty = value; RaisePropertyChanged("IsDirty"); }
		}
		private bool isDirty;
	}
}
