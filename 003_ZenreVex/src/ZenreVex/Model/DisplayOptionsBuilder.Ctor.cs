namespace ZenreVex.Model.Builders
{
    public partial class DisplayOptionsBuilder
    {
        public DisplayOptionsBuilder()
            : this(new DisplayOptions())
        {
        }

        /// <summary>Changes the options given (the cell's own ones).</summary>
        public DisplayOptionsBuilder(DisplayOptions displayOptions)
        {
            _displayOptions = displayOptions;
        }
    }
}
