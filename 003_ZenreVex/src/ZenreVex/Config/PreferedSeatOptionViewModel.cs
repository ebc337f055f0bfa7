/*
 * Edits one table-size and seat pair: SetModel copies both values and builds the list of seats to
 * choose from, and GetModel writes both values back into the given model.
 */
using System.Collections.Generic;
using Common;

namespace ZenreVex.Config
{
    public class PreferedSeatOptionViewModel : ViewModelBase<PreferedSeatOption>
    {
        private List<int> availableSeats;
        public PreferedSeatOptionViewModel(PreferedSeatOption model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(PreferedSeatOption model)
        {
            TableSize = model.TableSize;
            PreferedSeat = model.PreferedSeat;
            AvailableSeats = new List<int>();

            // Seats are numbered from 1 to TableSize, so TableSize 6 gives 1 through 6; a size of
            // zero or less yields an empty list.
            for (int i = 1; i <= TableSize; i++)
                AvailableSeats.Add(i);
        }

        public override PreferedSeatOption GetModel(PreferedSeatOption model)
        {
            model.TableSize = TableSize;
            model.PreferedSeat = PreferedSeat;

            return model;
        }

        /// <summary>
        /// Filled only in SetModel and raises no change notification, so a later TableSize change
        /// does not update this list.
        /// </summary>
        public List<int> AvailableSeats
        {
            get { return availableSeats; }
            set { availableSeats = value; }
        }

        private int tableSize;

        public int TableSize
        {
            get { return tableSize; }
            set
            {
                tableSize = value;
                RaisePropertyChanged("TableSize");
            }
        }

        private int preferedSeat;

        public int PreferedSeat
        {
            get { return preferedSeat; }
            set
            {
                preferedSeat = value;
                RaisePropertyChanged("PreferedSeat");
            }
        }
    }
}
