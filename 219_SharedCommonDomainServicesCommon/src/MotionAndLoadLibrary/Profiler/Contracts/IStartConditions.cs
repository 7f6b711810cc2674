using System.ComponentModel;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Defines start conditions.
/// </summary>
public interface IStartConditions : INotifyPropertyChanged
{
    /// <summary>
    /// Gets the definition parameters.
    /// </summary>
    /// <value>The definition parameters.</value>
    ParameterBag DefinitionParameters { get; }

    /// <summary>
    /// Applies the definition parameters.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    void ApplyDefinitionParameters(ParameterBag parameters);

    /// <summary>
    /// Sets the definition parameter.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    void SetDefinitionParameter(ParameterBag.ParameterItem parameter);
}
