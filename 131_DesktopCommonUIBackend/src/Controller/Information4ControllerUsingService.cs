using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Class that is used to communicate between Search services on backend side and controllers
/// on UI side.
/// </summary>
/// <typeparam name="TServiceOutputData">The type of the output parameter of the service reported via event <see cref="IServiceBase{TServiceInputData,TServiceOutputData}.ServiceSucceeded"/>.</typeparam>
public class Information4ControllerUsingService<TServiceOutputData>
{
    /// <summary>
    /// Creates 'search service in progress' information using service progress information.
    /// </summary>
    /// <param name="progress">The progress (in percent).</param>
    public Information4ControllerUsingService(int progress)
    {
        // Progress is in percent, 0 to 100.
        InfoState = SearchServiceState.ServiceIsRunning;
        Progress = progress;
    }

    /// <summary>
    /// Creates information related to absence of running search service.
    /// </summary>
    /// <param name="infoState">The information about presence of running search service.</param>
    public Information4ControllerUsingService(SearchServiceState infoState)
    {
        // Progress stays 0 and the output stays default for this state-only information.
        InfoState = infoState;
    }

    /// <summary>
    /// Creates successful service information.
    /// </summary>
    /// <param name="serviceOutputData">The service result.</param>
    public Information4ControllerUsingService(TServiceOutputData serviceOutputData)
    {
        InfoState = SearchServiceState.ServiceSucceeded;
        // A successful result always reports complete progress.
        Progress = 100;
        ServiceOutputData = serviceOutputData;
    }

    /// <summary>
    /// The information about presence of running search service.
    /// </summary>
    public SearchServiceState InfoState { get; }

    /// <summary>
    /// The result of a successful search service.
    /// </summary>
    public TServiceOutputData ServiceOutputData { get; }

    /// <summary>
    /// The progress of a running search service (in percent).
    /// </summary>
    public int Progress { get; }
}
