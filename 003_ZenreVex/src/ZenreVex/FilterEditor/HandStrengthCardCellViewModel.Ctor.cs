namespace ZenreVex.FilterEditor
{
	using System.Collections.Generic;

	using ZenreVex.Common.UndoRedo.Zenmenia;
	using ZenreVex.Model;

	public partial class HandStrengthCardCellViewModel
	{
		/// <summary>
		///     Ячейка карты силы руки
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="undoRedoManager">Менеджер отмены</param>
		/// <param name="parent">Родительская карта</param>
		/// <param name="setModel">Загрузить ли модель сразу</param>
		public HandStrengthCardCellViewModel(HandStrengthCardCell model, UndoRedoManager undoRedoManager, HandStrengthCardViewModel parent, bool setModel = true)
			: base(model, false, parent)
		{
			this.undoRedoManager = undoRedoManager;
			this.ParentCard = parent;

			this.FlopHandValues = new Dictionary<HandValues, HandStrengthFlagViewModel>();
			this.TurnHandValues = new Dictionary<HandValues, HandStrengthFlagViewModel>();
			this.RiverHandValues = new Dictionary<HandValues, HandStrengthFlagViewModel>();
			this.FlopBoardFlags = new Dictionary<FlopBoard, HandStrengthFlagViewModel>();
			this.TurnBoardFlags = new Dictionary<TurnBoard, HandStrengthFlagViewModel>();
			this.RiverBoardFlags = new Dictionary<RiverBoard, HandStrengthFlagViewModel>();

			this.InitializeCommands();

			if (setModel)
			{
				this.SetModel(model);
			}
		}
	}
}
