namespace ZenreVex.DataView
{
    public partial class TournamentSessionsViewModel
    {
        /// <summary>
        /// The session selected gets its graph loaded, as a cash session's is.
        /// </summary>
        protected override async void SelectedSessionChangedHandler(TournamentSessionViewModel selectedSession)
        {
            if (selectedSession != null && selectedSession.Graph != null)
                await selectedSession.Graph.LoadAsync();
        }
    }
}
