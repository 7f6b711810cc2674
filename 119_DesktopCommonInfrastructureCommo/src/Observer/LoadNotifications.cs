// Notification codes raised on a load, load cycle or (for load distribution) axis id, under the names the UI backends register for (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons.Observer;

/// <summary>
/// Codes of 170's load observers (600xx), as the motor backends' sibling sets register them by number
/// (181's RequirementsControllerStrategy: 60600-60607 on the axis, 60200 on the load cycle; SuitableLinearMotorsControllerStrategy: 60120 on the load).
/// </summary>
public enum LoadNotifications
{
    /// <summary>The data of the load used for dimensioning changed.</summary>
    LoadDataChanged = 60120,

    /// <summary>The equidistant segments of the load cycle changed.</summary>
    EquidistantSegmentsChanged = 60200,

    /// <summary>The power shares of the load distribution changed.</summary>
    PowerLoadDistributionSharesChanged = 60600,

    /// <summary>The operation mode of the load distribution changed.</summary>
    OperationModeChanged = 60601,

    /// <summary>The number of motors of the load distribution changed.</summary>
    NumberOfMotorsChanged = 60602,

    /// <summary>The duty cycle of the load distribution changed.</summary>
    DutyCycleChanged = 60603,

    /// <summary>The required number of motors changed.</summary>
    RequiredNumberOfMotorsChanged = 60604,

    /// <summary>The force shares of the load distribution changed.</summary>
    LoadForceDistributionSharesChanged = 60605,

    /// <summary>The braking relaxation ratio per axle changed.</summary>
    BrakingRelaxationRatioPerAxleChanged = 60606,

    /// <summary>The load segment used for braking per axle changed.</summary>
    LoadSegmentUsedForBrakingPerAxleChanged = 60607,
}
