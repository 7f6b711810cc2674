namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Defines phases for movements with segmentation.
/// </summary>
public interface IPhase : ITimedElement
{
    /// <summary>
    /// Gets the phase definition parameters.
    /// </summary>
    /// <value>The phase definition parameters.</value>
    ParameterBag DefinitionParameter { get; }

    /// <summary>
    /// Notifies that the phase dynamics must be recalculated by applying load parameters.
    /// </summary>
    /// <param name="parameters">The load parameters.</param>
    void ApplyLoadParameters(ParameterBag parameters);
}
