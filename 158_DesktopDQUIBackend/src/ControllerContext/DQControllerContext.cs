/*
 * Supplies controller strategies that hold the input for a search service, hand it out through
 * GetInputData and take the service's output back through SetSearchServiceResult. Each concrete
 * strategy stores the caller's values in fields first and only then raises InputChanged, so a
 * handler that reads GetInputData sees the new values. Results come back through a ResultChanged
 * event on each strategy. The topology strategy reports InputMissing until its first input
 * arrives, and the cable strategy keeps one result per article type rather than only the latest.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Validation;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.Infrastructure.Factories.Interfaces;

namespace Desktop.DQ.UI.Backend.ControllerContext;

/// <summary>
/// Base defaults: inputs count as Valid, progress updates are ignored, event registration hooks do
/// nothing, and ServiceState holds whatever state was last passed in.
/// </summary>
public abstract class DQControllerStrategy<TInputData, TResult> : IControllerStrategy<TInputData, TResult>
{
    public event EventHandler InputChanged;
    public SearchServiceState ServiceState { get; private set; }
    public abstract void SetSearchServiceResult(TResult result);
    public abstract TInputData GetInputData();
    protected void RaiseInputChanged() => InputChanged?.Invoke(this, EventArgs.Empty);

    public virtual ValidationState GetStateOfInputs() => ValidationState.Valid;
    public virtual void SetSearchServiceState(SearchServiceState state) => ServiceState = state;
    public virtual void RegisterForEvents() { }
    public virtual void SetSearchServiceProgress(int progress) {}

    public virtual void UnregisterFromEvents() { }
    public int Progress { get; }
}

/// <summary>
/// Carries the article type whose cable result arrived; it is null when a null result was
/// delivered.
/// </summary>
public class DriveCliqConnectionConfiguratorEventArgs : EventArgs
{
    public ArticleAtConnectionType? ArticleType { get; }

    public DriveCliqConnectionConfiguratorEventArgs(ArticleAtConnectionType? articleType)
    {
        ArticleType = articleType;
    }
}

public sealed class GenerateTopologyControllerStrategy : DQControllerStrategy<GenerateDriveCliqTopologyInput,
        GenerateDriveCliqTopologyResult>, IGenerateTopologyControllerStrategy
{
    private readonly string _deviceId;
    private readonly IDQArrangementInfoProviderFactory _arrangementInfoProviderFactory;
    private readonly IDQCableProviderFactory _cableProviderFactory;
    private IReadOnlyList<DriveCliqEndpoint> _endpoints;
    private IReadOnlyList<DriveCliqConnection> _existingConnections;
    private ValidationState _stateOfInputs;
    private TopologyGeneratorResult _serviceResult;

    public event EventHandler ResultChanged;

    public TopologyGeneratorResult ServiceResult
    {
        get => _serviceResult;
        set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public GenerateTopologyControllerStrategy(string deviceId,
        IDQArrangementInfoProviderFactory arrangementInfoProviderFactory, IDQCableProviderFactory cableProviderFactory)
    {
        _deviceId = deviceId;
        _arrangementInfoProviderFactory = arrangementInfoProviderFactory;
        _cableProviderFactory = cableProviderFactory;
        // Starts empty with InputMissing, so GetStateOfInputs reports missing input until
        // RaiseInputChanged(endpoints, connections) is first called.
        _endpoints = Array.Empty<DriveCliqEndpoint>();
        _existingConnections = Array.Empty<DriveCliqConnection>();
        _serviceResult = new TopologyGeneratorResult();
        _stateOfInputs = ValidationState.InputMissing;
    }

    public override ValidationState GetStateOfInputs() => _stateOfInputs;

    public void RaiseInputChanged(IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> existingConnections)
    {
        // ToArray copies the sequences, so later changes to the caller's collections do not alter
        // the stored input, and null becomes empty; the state becomes Valid even when both lists
        // are empty.
        _endpoints = endpoints?.ToArray() ?? Array.Empty<DriveCliqEndpoint>();
        _existingConnections = existingConnections?.ToArray() ?? Array.Empty<DriveCliqConnection>();
        _stateOfInputs = ValidationState.Valid;

        RaiseInputChanged();
    }

    public override GenerateDriveCliqTopologyInput GetInputData()
    {
        // The factories are called again on every request, always with the device id given at
        // construction.
        var arrangementInfo = _arrangementInfoProviderFactory.Create(_deviceId);
        var cableProvider = _cableProviderFactory.Create(_deviceId);

        return new GenerateDriveCliqTopologyInput(_endpoints, _existingConnections, arrangementInfo, cableProvider);
    }

    public override void SetSearchServiceResult(GenerateDriveCliqTopologyResult result)
    {
        // A null result sets ServiceResult to null, and the setter still raises ResultChanged.
        ServiceResult = result?.TopologyGeneratorResult;
    }
}

public sealed class GetDriveCliqConfigCableControllerStrategy : DQControllerStrategy<GetDriveCliqCableByConfigInput,
        GetDriveCliqCableByConfigResult>, IGetDriveCliqCableByConfigControllerStrategy
{
    /// <summary>
    /// Keyed by article type, so a new result for a type replaces the earlier one for that type
    /// only.
    /// </summary>
    private readonly Dictionary<ArticleAtConnectionType, GetDriveCliqCableByConfigResult> _results;
    private CableQueryInput _cableQueryInput;

    public GetDriveCliqConfigCableControllerStrategy()
    {
        _results = new Dictionary<ArticleAtConnectionType, GetDriveCliqCableByConfigResult>();
    }

    /// <summary>
    /// _cableQueryInput stays null until RaiseInputChanged(CableQueryInput) has been called.
    /// </summary>
    public override GetDriveCliqCableByConfigInput GetInputData() => new(_cableQueryInput);

    public override void SetSearchServiceResult(GetDriveCliqCableByConfigResult result)
    {
        if (result is not null)
        {
            _results[result.ArticleType] = result;
        }
            
        // Raised even for a null result, with a null ArticleType, so listeners learn that a call
        // arrived although nothing was stored.
        ResultChanged?.Invoke(this, new DriveCliqConnectionConfiguratorEventArgs(result?.ArticleType));
    }

    public GetDriveCliqCableByConfigResult GetResultByType(ArticleAtConnectionType type)
    {
        // Returns null for any type that has not received a result yet.
        return _results.TryGetValue(type, out var result) ? result : null;
    }

    public void RaiseInputChanged(CableQueryInput cableQueryInput)
    {
        _cableQueryInput = cableQueryInput;
        RaiseInputChanged();
    }

    public event EventHandler<DriveCliqConnectionConfiguratorEventArgs> ResultChanged;
}

public class GetDriveCliqAccessoryControllerStrategy : DQControllerStrategy<
        GetDriveCliqAccessoryInput, GetDriveCliqAccessoryResult>
{
    private GetDriveCliqAccessoryResult _result;
    /// <summary>
    /// These hold their enum defaults until RaiseInputChangedWithOptions sets them.
    /// </summary>
    private DriveCliqArticleType _articleType;
    private DriveCliqAccessoryType _accessoryType;

    public event EventHandler ResultChanged;

    public GetDriveCliqAccessoryResult Result
    {
        get => _result;
        set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public override GetDriveCliqAccessoryInput GetInputData()
    {
        return new GetDriveCliqAccessoryInput(_articleType, _accessoryType);
    }

    public override void SetSearchServiceResult(GetDriveCliqAccessoryResult result)
    {
        Result = result;
    }

    /// <summary>
    /// Both options are stored before the event is raised, so a handler that calls GetInputData
    /// gets the new pair together.
    /// </summary>
    public void RaiseInputChangedWithOptions(DriveCliqArticleType articleType, DriveCliqAccessoryType accessoryType)
    {
        _articleType = articleType;
        _accessoryType = accessoryType;
        RaiseInputChanged();
    }
}
