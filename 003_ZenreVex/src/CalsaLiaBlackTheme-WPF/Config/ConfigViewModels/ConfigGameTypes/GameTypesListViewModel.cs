/*
 * Supplies the game-type list with its hooks: the base list calls CreateViewModelInstance to wrap
 * each model and CreateNewItemModel for additions.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;
using Common;
using System.Collections.Generic;
using System.Windows;
using ProtoBuf;

namespace ZenreVex.Config
{
    public class GameTypesListViewModel : ListViewModel<GameTypeOption, GameTypeOptionViewModel>
    {
		public GameTypesListViewModel(List<GameTypeOption> model, UndoRedoManager undoRedoManager = null) : base(model, undoRedoManager) { }

		public override GameTypeOptionViewModel CreateViewModelInstance(GameTypeOption model)
        {
            // This list is passed to each item view model.
            return new GameTypeOptionViewModel(model, true, this);
        }

        public override GameTypeOption CreateNewItemModel()
        {
            // New models come from ConfigGameTypes, which assigns the unique id.
            return ConfigGameTypes.I.NewGameTypeOptionUniqueId();
        }
    }
}
