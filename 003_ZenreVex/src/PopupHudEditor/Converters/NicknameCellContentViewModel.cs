/*
 * Extends the text cell view model with a maximum length that round-trips to the nickname model,
 * where 0 in the view model stands for a null limit in the model.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using ZenreVex.Model;
using Common;

namespace ZenreVex.PopupHudEditor 
{
    public partial class NicknameCellContentViewModel : TextCellContentViewModel
    {
        private List<int> availableLengths;
        private int maxLength;

        public override void SetModel(TextCellContent model)
        {
            base.SetModel(model);
            // A null limit in the model becomes 0 here, and the cast throws unless the model is a
            // NicknameCellContent.
            this.MaxLength = ((NicknameCellContent)model).MaxLength ?? default(int);
        }

        public override TextCellContent GetModel(TextCellContent model)
        {
            base.GetModel(model);
            var castedModel = (NicknameCellContent)model;
            // A limit of 0 is written back as null so unset limits stay unset; for example, a
            // MaxLength of 12 is stored as 12.
            castedModel.MaxLength = this.MaxLength != default(int) ? this.MaxLength : new int?();

            return model;
        }

        public List<int> AvailableLengths { get => availableLengths; set => availableLengths = value; }

        public int MaxLength
        {
            get => maxLength;
            set
            {
                this.maxLength = value;
                RaisePropertyChanged(nameof(this.MaxLength));
            }
        }
    }
}
