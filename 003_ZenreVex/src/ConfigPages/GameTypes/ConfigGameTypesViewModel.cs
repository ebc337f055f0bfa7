/*
 * Connects the game-type configuration model to its editable list. SetModel wraps the model's
 * GameTypes in a GameTypesListViewModel with a new UndoRedoManager. GetModel reads the edited list
 * back, then drops duplicate game types before returning the model.
 */
using System.Collections.Generic;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Common;
using ZenreVex.Model;

using Common;

namespace ZenreVex.Config
{
    public class ConfigGameTypesViewModel : ConfigViewModelBase<ConfigGameTypes>
    {        
        private ListViewModel<GameTypeOption, GameTypeOptionViewModel> gameTypes;

        public ConfigGameTypesViewModel(ConfigGameTypes model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {}

        public override void SetModel(ConfigGameTypes model)
        {
            this.GameTypes = new GameTypesListViewModel(model.GameTypes, new UndoRedoManager());
        }

        public override ConfigGameTypes GetModel(ConfigGameTypes model)
        {
            model.GameTypes = this.GameTypes.GetModel();
            List<GameTypeOption> toRemove = new List<GameTypeOption>();

            // Keeps the first entry for each GameType and marks each later entry whose GameType
            // equals it. For example, with [A, B, A2] where A2.GameType equals A.GameType, i=0
            // marks A2, leaving [A, B].
            for(int i=0; i<model.GameTypes.Count; i++)
            {
                var gTypeAfter = model.GameTypes[i];

                for(int j=i+1; j<model.GameTypes.Count; j++)
                {
                    if (model.GameTypes[j].GameType.Equals(gTypeAfter.GameType))
                        toRemove.Add(model.GameTypes[j]);
                }
            }

            // Removal goes by reference, so only the marked objects are removed, even if options
            // compare equal by value. An entry marked more than once is still removed once.
            model.GameTypes.RemoveAll(x => toRemove.Exists(y => ReferenceEquals(x, y)));
            return model;
        }

        public ListViewModel<GameTypeOption, GameTypeOptionViewModel> GameTypes
        {
            get { return this.gameTypes; }
            set
            {
                this.gameTypes = value;
                this.RaisePropertyChanged("GameTypes");
            }
        }
    }
}
