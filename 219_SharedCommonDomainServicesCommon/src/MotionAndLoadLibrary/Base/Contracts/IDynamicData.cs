using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

/// <summary>
/// Interface for mathematical delegation of dynamic data.
/// </summary>
public interface IDynamicData : IDataPointSource
{
    /// <summary>
    /// Gets the type of the physical represented by this instance.
    /// </summary>
    Physical Physical { get; }

    /// <summary>
    /// Gets the x range for the data represented by this instance.
    /// </summary>
    ValueRange TimeRange { get; }

    /// <summary>
    /// Gets the y range for the data represented by this instance.
    /// </summary>
    ValueRange ValueRange { get; }
}
