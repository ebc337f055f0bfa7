using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class HandStrengthExpressionPanelViewModel
    {
        /// <summary>
        /// The hand strength expression of a filter: its top level cards, built from the root card
        /// </summary>
        public HandStrengthExpressionPanelViewModel(HandStrengthCard model, UndoRedoManager undoRedoManager, bool setModel = true)
            : base(model, false)
        {
            _undoRedoManager = undoRedoManager;
            Cards = new ObservableCollection<HandStrengthCardViewModel>();
            Cards.CollectionChanged += OnCardsCollectionChanged;
            UpdateCommands();
            Workflow.EventAggregator.GetEvent<HandStrengthCardIsEmptyChanged>().Subscribe(OnCardChanged);
            Workflow.EventAggregator.GetEvent<HandStrengthCardItemsChanged>().Subscribe(OnCardTreeChanged);

            if (setModel)
            {
                SetModel(model);
            }
        }
    }
}
