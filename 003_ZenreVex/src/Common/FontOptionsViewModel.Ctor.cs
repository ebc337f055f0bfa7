namespace ZenreVex.Common
{
    public partial class FontOptionsViewModel
    {
        public FontOptionsViewModel(FontOptions model)
            : base(model)
        {
            PropertyChanged += OnPropertyChanged;
        }
    }
}
