using System.Diagnostics;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Enums;
using Shared.CE.DomainModel.FunctionModules;
using DomainPerformance = Shared.Common.DomainModel.Commons.Performance;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

/// <summary>
/// Mapper between persistence data models and domain models.
/// Unknown enum values cause an <see cref="UnreachableException"/>.
/// </summary>
public static class ControlUnitPersistenceMapper
{
    #region Control Unit (enums)
    /// <summary>
    /// Converts a <see cref="PersistedControlUnitType"/> to <see cref="ControlUnitType"/>.
    /// </summary>
    public static ControlUnitType ToDomain(this PersistedControlUnitType source)
        => source switch
        {
            PersistedControlUnitType.CU3x0 => ControlUnitType.CU3x0,
            PersistedControlUnitType.Integrated => ControlUnitType.Integrated,
            PersistedControlUnitType.NX10 => ControlUnitType.NX10,
            PersistedControlUnitType.NX15 => ControlUnitType.NX15,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="ControlUnitType"/> to <see cref="PersistedControlUnitType"/>.
    /// </summary>
    public static PersistedControlUnitType ToPersisted(this ControlUnitType source)
        => source switch
        {
            ControlUnitType.CU3x0 => PersistedControlUnitType.CU3x0,
            ControlUnitType.Integrated => PersistedControlUnitType.Integrated,
            ControlUnitType.NX10 => PersistedControlUnitType.NX10,
            ControlUnitType.NX15 => PersistedControlUnitType.NX15,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="PersistedControlUnitGeneration"/> to <see cref="ControlUnitGeneration"/>.
    /// </summary>
    public static ControlUnitGeneration ToDomain(this PersistedControlUnitGeneration source)
        => source switch
        {
            PersistedControlUnitGeneration.None => ControlUnitGeneration.None,
            PersistedControlUnitGeneration.Gen2 => ControlUnitGeneration.Gen2,
            PersistedControlUnitGeneration.Gen3 => ControlUnitGeneration.Gen3,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="ControlUnitGeneration"/> to <see cref="PersistedControlUnitGeneration"/>.
    /// </summary>
    public static PersistedControlUnitGeneration ToPersisted(this ControlUnitGeneration source)
        => source switch
        {
            ControlUnitGeneration.None => PersistedControlUnitGeneration.None,
            ControlUnitGeneration.Gen2 => PersistedControlUnitGeneration.Gen2,
            ControlUnitGeneration.Gen3 => PersistedControlUnitGeneration.Gen3,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    #endregion

    #region Performance (enums)
    /// <summary>
    /// Converts a <see cref="PersistedPerformanceLevel"/> to <see cref="PerformanceLevel"/>.
    /// </summary>
    public static PerformanceLevel ToDomain(this PersistedPerformanceLevel source)
        => source switch
        {
            PersistedPerformanceLevel.Undefined => PerformanceLevel.Undefined,
            PersistedPerformanceLevel.Xxlow => PerformanceLevel.Xxlow,
            PersistedPerformanceLevel.Xlow => PerformanceLevel.Xlow,
            PersistedPerformanceLevel.Low => PerformanceLevel.Low,
            PersistedPerformanceLevel.Medium => PerformanceLevel.Medium,
            PersistedPerformanceLevel.High => PerformanceLevel.High,
            PersistedPerformanceLevel.Expert => PerformanceLevel.Expert,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="PerformanceLevel"/> to <see cref="PersistedPerformanceLevel"/>.
    /// </summary>
    public static PersistedPerformanceLevel ToPersisted(this PerformanceLevel source)
        => source switch
        {
            PerformanceLevel.Undefined => PersistedPerformanceLevel.Undefined,
            PerformanceLevel.Xxlow => PersistedPerformanceLevel.Xxlow,
            PerformanceLevel.Xlow => PersistedPerformanceLevel.Xlow,
            PerformanceLevel.Low => PersistedPerformanceLevel.Low,
            PerformanceLevel.Medium => PersistedPerformanceLevel.Medium,
            PerformanceLevel.High => PersistedPerformanceLevel.High,
            PerformanceLevel.Expert => PersistedPerformanceLevel.Expert,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    #endregion

    #region Performance (VOs)
    /// <summary>
    /// Converts a <see cref="PersistedPerformance"/> to <see cref="DomainPerformance"/>.
    /// </summary>
    public static DomainPerformance? ToDomain(this PersistedPerformance? source)
        => source is null ? null : new DomainPerformance
        {
            Level = source.Level.ToDomain(),
            FirstSampling = source.FirstSampling,
            SecondSampling = source.SecondSampling,
        };

    /// <summary>
    /// Converts a <see cref="DomainPerformance"/> to <see cref="PersistedPerformance"/>.
    /// </summary>
    public static PersistedPerformance? ToPersisted(this DomainPerformance? source)
        => source is null ? null : new PersistedPerformance
        {
            Level = source.Level.ToPersisted(),
            FirstSampling = source.FirstSampling,
            SecondSampling = source.SecondSampling,
        };
    #endregion

    #region Performance Module
    /// <summary>
    /// Converts a <see cref="PersistedFunctionModulePerformance"/> to <see cref="FunctionModulePerformance"/>.
    /// </summary>
    public static FunctionModulePerformance ToDomain(this PersistedFunctionModulePerformance source)
        => source switch
        {
            PersistedFunctionModulePerformance.Low => FunctionModulePerformance.Low,
            PersistedFunctionModulePerformance.Medium => FunctionModulePerformance.Medium,
            PersistedFunctionModulePerformance.High => FunctionModulePerformance.High,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="FunctionModulePerformance"/> to <see cref="PersistedFunctionModulePerformance"/>.
    /// </summary>
    public static PersistedFunctionModulePerformance ToPersisted(this FunctionModulePerformance source)
        => source switch
        {
            FunctionModulePerformance.Low => PersistedFunctionModulePerformance.Low,
            FunctionModulePerformance.Medium => PersistedFunctionModulePerformance.Medium,
            FunctionModulePerformance.High => PersistedFunctionModulePerformance.High,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="PersistedPerformanceModule"/> to <see cref="PerformanceModule"/>.
    /// </summary>
    public static PerformanceModule? ToDomain(this PersistedPerformanceModule? source)
        => source is null ? null : new PerformanceModule
        {
            Performance = source.Performance.ToDomain(),
            IsEnabled = source.IsEnabled,
        };

    /// <summary>
    /// Converts a <see cref="PerformanceModule"/> to <see cref="PersistedPerformanceModule"/>.
    /// </summary>
    public static PersistedPerformanceModule? ToPersisted(this PerformanceModule? source)
        => source is null ? null : new PersistedPerformanceModule
        {
            Performance = source.Performance.ToPersisted(),
            IsEnabled = source.IsEnabled,
        };
    #endregion

    #region Sampling (enums)
    /// <summary>
    /// Converts a <see cref="PersistedSampling"/> to <see cref="Sampling"/>.
    /// </summary>
    public static Sampling ToDomain(this PersistedSampling source)
        => source switch
        {
            PersistedSampling.OneMs => Sampling.OneMs,
            PersistedSampling.TwoMs => Sampling.TwoMs,
            PersistedSampling.FourMs => Sampling.FourMs,
            PersistedSampling.EightMs => Sampling.EightMs,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };

    /// <summary>
    /// Converts a <see cref="Sampling"/> to <see cref="PersistedSampling"/>.
    /// </summary>
    public static PersistedSampling ToPersisted(this Sampling source)
        => source switch
        {
            Sampling.OneMs => PersistedSampling.OneMs,
            Sampling.TwoMs => PersistedSampling.TwoMs,
            Sampling.FourMs => PersistedSampling.FourMs,
            Sampling.EightMs => PersistedSampling.EightMs,
            _ => throw new UnreachableException($"Unknown enum value: {source}"),
        };
    #endregion

    #region Sampling Module
    /// <summary>
    /// Converts a <see cref="PersistedSamplingModule"/> to <see cref="SamplingModule"/>.
    /// </summary>
    public static SamplingModule? ToDomain(this PersistedSamplingModule? source)
        => source is null ? null : new SamplingModule
        {
            BasicPositioner = source.BasicPositioner.ToDomain(),
            PositionControl = source.PositionControl.ToDomain(),
            IsEnabled = source.IsEnabled,
        };

    /// <summary>
    /// Converts a <see cref="SamplingModule"/> to <see cref="PersistedSamplingModule"/>.
    /// </summary>
    public static PersistedSamplingModule? ToPersisted(this SamplingModule? source)
        => source is null ? null : new PersistedSamplingModule
        {
            BasicPositioner = source.BasicPositioner.ToPersisted(),
            PositionControl = source.PositionControl.ToPersisted(),
            IsEnabled = source.IsEnabled,
        };
    #endregion

    #region FunctionModule containers
    /// <summary>
    /// Converts a <see cref="PersistedFunctionModuleContainer"/> to <see cref="FunctionModuleContainer"/>.
    /// </summary>
    public static FunctionModuleContainer? ToDomain(this PersistedFunctionModuleContainer? source)
        => source is null ? null : new FunctionModuleContainer(
            setpointChanel: source.SetpointChanel.ToDomain(),
            extendedBrakeControl: source.ExtendedBrakeControl.ToDomain(),
            technologyController: source.TechnologyController.ToDomain(),
            extendedMessages: source.ExtendedMessages.ToDomain(),
            basicPositioner: source.BasicPositioner.ToDomain());

    /// <summary>
    /// Converts a <see cref="FunctionModuleContainer"/> to <see cref="PersistedFunctionModuleContainer"/>.
    /// </summary>
    public static PersistedFunctionModuleContainer? ToPersisted(this FunctionModuleContainer? source)
        => source is null ? null : new PersistedFunctionModuleContainer
        {
            SetpointChanel = source.SetpointChanel.ToPersisted(),
            ExtendedBrakeControl = source.ExtendedBrakeControl.ToPersisted(),
            TechnologyController = source.TechnologyController.ToPersisted(),
            ExtendedMessages = source.ExtendedMessages.ToPersisted(),
            BasicPositioner = source.BasicPositioner.ToPersisted(),
        };
    #endregion

    #region Axis property container
    /// <summary>
    /// Converts a <see cref="PersistedAxisPropertyContainer"/> to <see cref="AxisPropertyContainer"/>.
    /// </summary>
    public static AxisPropertyContainer? ToDomain(this PersistedAxisPropertyContainer? source)
        => source is null ? null : new AxisPropertyContainer
        {
            Performance = source.Performance.ToDomain(),
            FunctionModules = source.FunctionModules.ToDomain(),
        };

    /// <summary>
    /// Converts a <see cref="AxisPropertyContainer"/> to <see cref="PersistedAxisPropertyContainer"/>.
    /// </summary>
    public static PersistedAxisPropertyContainer? ToPersisted(this AxisPropertyContainer? source)
        => source is null ? null : new PersistedAxisPropertyContainer
        {
            Performance = source.Performance.ToPersisted(),
            FunctionModules = source.FunctionModules.ToPersisted(),
        };
    #endregion

    #region Line module property container
    /// <summary>
    /// Converts a <see cref="PersistedLineModulePropertyContainer"/> to <see cref="LineModulePropertyContainer"/>.
    /// </summary>
    public static LineModulePropertyContainer? ToDomain(this PersistedLineModulePropertyContainer? source)
        => source is null ? null : new LineModulePropertyContainer
        {
            SamplingTime = source.SamplingTime,
            IsFirstLineModuleOnCu = source.IsFirstLineModuleOnCu,
            TypeOfConstruction = PersistedTypeOfConstructionMapper.ToDomain(source.TypeOfConstruction),
        };
    /// <summary>
    /// Converts a <see cref="LineModulePropertyContainer"/> to <see cref="PersistedLineModulePropertyContainer"/>.
    /// </summary>
    public static PersistedLineModulePropertyContainer? ToPersisted(this LineModulePropertyContainer? source)
        => source is null ? null : new PersistedLineModulePropertyContainer
        {
            SamplingTime = source.SamplingTime,
            IsFirstLineModuleOnCu = source.IsFirstLineModuleOnCu,
            TypeOfConstruction = PersistedTypeOfConstructionMapper.ToPersisted(source.TypeOfConstruction),
        };
    #endregion
}
