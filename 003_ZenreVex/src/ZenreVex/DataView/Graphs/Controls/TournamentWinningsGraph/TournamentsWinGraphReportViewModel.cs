/*
 * Builds the tournament net-won graph and its summary for a view. LoadAsync runs Load as a
 * separate task. Load pairs each stored summary with its TournamentInfo and hands the pairs to
 * TournamentsWinningsGraphHelper. It then wraps the returned points in a GraphViewModel and
 * assigns Graph before Summary. The summaries and currency are fixed at construction, so Reload
 * rebuilds the same graph from the same inputs.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Poker;
using ZenreVex.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenreVex.DataView;

public class TournamentsWinGraphReportViewModel : ObservableObject, IRequireLoad
{
    public TournamentsWinGraphReportViewModel(List<DataModel.PlayerTournamentSummary> summaries, Currencies currency)
    {
        if (summaries is null)
        {
            throw new System.ArgumentNullException(nameof(summaries));
        }

        this.summaries = summaries;
        // Points is replaced by Dollar, so amounts, the axis unit label and the summary all use
        // dollars when Points is passed.
        this.currency = (currency == Currencies.Points) ? Currencies.Dollar : currency;
    }

    public TournamentWinGraphSummary Summary
    {
        get => summary;
        set
        {
            summary = value;
            RaisePropertyChanged(nameof(Summary));
        }
    }

    public GraphViewModel Graph
    {
        get => graph;
        set
        {
            graph = value;
            RaisePropertyChanged(nameof(Graph));
        }
    }

    public async Task LoadAsync()
    {
        // Load is queued as its own task so an awaiting caller isn't blocked while the repository
        // wait below completes. The Graph and Summary change notifications are raised from that
        // task.
        await Task.Factory.StartNew(Load);
    }

    public void Load()
    {
        Graph = GetViewModel(summaries, currency, out var summary);
        Summary = summary;//setup on the the end to avoid updating it in the middle of summary data loading
    }

    public void Reload()
    {
        Load();
    }

    public event System.Action ReloadRequested;

    private static GraphViewModel GetViewModel(List<DataModel.PlayerTournamentSummary> summaries, Currencies currency, out TournamentWinGraphSummary graphSummary)
    {
        var repository = Workflow.Get<TournamentInfoRepository>();
        // Blocks the current thread until the repository reports it has loaded. Any summary for
        // which Get still yields null is skipped by the helper and adds no point.
        repository.WaitUntilLoaded();

        // Pairs keep the original summary order, which matters: points are summed cumulatively and
        // the summary dates come from the first and last pair.
        var winGraphViewData = TournamentsWinningsGraphHelper.GetViewData(summaries.Select(x => new System.Tuple<DataModel.PlayerTournamentSummary, TournamentInfo>(x, repository.Get(x.TournamentId))).ToList(),
                                                                          currency,
                                                                          out graphSummary);

        var graphLineViewModels = new List<GraphLineViewModel>() { new GraphLineViewModel(winGraphViewData.Points, "#11bb73", Properties.Poker.NetWon) };
        // The Range from 0 to the tournament count matches the helper's x scale. AmountRange is
        // the padded net-won range the y values were normalized against.
        return new GraphViewModel(graphLineViewModels,
                                  winGraphViewData.VerticalGridLines,
                                  winGraphViewData.HorizontalGridLines,
                                  Properties.Poker.Tournaments,
                                  currency.ToAbbreviation(),
                                  new Common.Range(0, winGraphViewData.TournamensCount),
                                  winGraphViewData.AmountRange);
    }

    private TournamentWinGraphSummary summary;
    private GraphViewModel graph;
    private readonly List<DataModel.PlayerTournamentSummary> summaries;
    private readonly Currencies currency;
}
