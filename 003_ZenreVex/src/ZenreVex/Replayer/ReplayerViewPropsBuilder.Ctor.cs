namespace ZenreVex.Replayer
{
    public partial class ReplayerViewPropsBuilder
    {
        /// <summary>Starts from the default options and an empty context, which the builder's steps then change.</summary>
        public ReplayerViewPropsBuilder()
        {
            _props = new ReplayerViewProps
            {
                Options = new ReplayerViewOptions(),
                Context = new ReplayerViewContext()
            };
        }
    }
}
