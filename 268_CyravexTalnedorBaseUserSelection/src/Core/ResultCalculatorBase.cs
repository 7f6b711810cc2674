/*
 * Runs device creation on a BackgroundWorker and turns the resulting solution graph into preview
 * data. Start wires the abstract OnDoWork and OnRunWorkerCompleted handlers to a new worker, and
 * Cancel asks whichever worker is current to stop. CreatePreviewDevices and GetSubGraphRoots read
 * ResultSolutionGraph through the null-forgiving operator, so it must be set before either is
 * enumerated. The error and warning sets start empty and stay the same instances, because their
 * setters are private and the constructor is the only place that assigns them.
 */
using System.ComponentModel;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public abstract class ResultCalculatorBase
{
    /// <summary>
    /// Holds the most recently started worker, and is null until Start first runs, so Cancel does
    /// nothing before then.
    /// </summary>
    private BackgroundWorker? _worker;

    protected ResultCalculatorBase(ServiceWrapperBase serviceWrapper)
    {
        ErrorMessages = new HashSet<string>();
        WarningMessages = new HashSet<string>();

        ServiceWrapper = serviceWrapper;
    }

    public abstract event EventHandler<ResultCalculatedEventArgsBase>? Completed;

    public IGraph? CurrentModel { get; set; }

    public ISet<string> ErrorMessages { get; private set; }

    public Project? MainProject { get; set; }

    public IEnumerable<PreviewDevice>? PreviewDevices { get; set; }

    public ISolutionGraph? ResultSolutionGraph { get; set; }

    public ServiceWrapperBase ServiceWrapper { get; }

    public ISet<string> WarningMessages { get; private set; }

    public void Cancel()
    {
        _worker?.CancelAsync();
    }

    /// <summary>
    /// This is an iterator, so the graph is read only when the result is enumerated. It is read
    /// again on each enumeration, and previewArticles is itself a deferred query.
    /// </summary>
    public IEnumerable<PreviewDevice> CreatePreviewDevices()
    {
        var devices = GetDevices();

        foreach (var device in devices)
        {
            // Order articles are grouped by Mlfb and their quantities are summed. For example, two
            // order articles with the same Mlfb and quantities 2 and 3 give one PreviewArticle
            // with 5.
            var previewArticles = device.GetArticlesAllWithOrderOnly<Article>(ResultSolutionGraph!)
                    .Where(article => article.IsOrder)
                    .GroupBy(article => article.Mlfb)
                    .Select(grouping => new PreviewArticle(
                        grouping.Key,
                        grouping.Sum(article => article.ProposedOrderQuantity)));

            // Every device must have a Project parent, otherwise Name is read through null here.
            var projectName = ResultSolutionGraph!.GetParent<Project>(device)!.Name;

            yield return new PreviewDevice(device.DeviceTypeId, device.Name, previewArticles, projectName);
        }
    }

    protected abstract void CreateAllDevices(BackgroundWorker worker);

    protected abstract ConfiguratorResultBase CreateFailedResult(IEnumerable<string> errorMessages);

    protected abstract ConfiguratorResultBase CreateSuccessfulResult();

    private IEnumerable<Device> GetDevices()
    {
        return ResultSolutionGraph!.GetDevices();
    }

    /// <summary>
    /// Yields the direct children of the first project, then the networks of the solution, in that
    /// order.
    /// </summary>
    protected virtual IEnumerable<Identifiable> GetSubGraphRoots()
    {
        var solution = ResultSolutionGraph!.GetSolution();
        // First throws if the solution has no project.
        var mainProject = ResultSolutionGraph!.GetProjects(solution).First();

        foreach (var project in ResultSolutionGraph!.GetDirectChildren<Identifiable>(mainProject))
        {
            yield return project;
        }

        foreach (var network in solution!.GetNetworks(ResultSolutionGraph!))
        {
            yield return network;
        }
    }

    protected abstract void OnDoWork(object sender, DoWorkEventArgs e);

    protected abstract void OnRunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e);

    public virtual void Start()
    {
        // A busy earlier worker is only asked to cancel and is not awaited. It keeps its handlers,
        // so its completion handler can still run after the new worker has started.
        if (_worker is { IsBusy: true })
        {
            _worker.CancelAsync();
        }

        // A new worker is created on each call, so handlers are attached once per worker and never
        // pile up on one instance.
        _worker = new BackgroundWorker
        {
            WorkerSupportsCancellation = true
        };
        _worker.DoWork += OnDoWork;
        _worker.RunWorkerCompleted += OnRunWorkerCompleted;
        _worker.RunWorkerAsync();
    }
}
