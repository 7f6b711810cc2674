using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// Model for the evaluation of the safety standard type a
/// </summary>
public abstract class EvaluationModel<TFrequency, TSeverity, TRequiredLevel>
    where TFrequency : struct
    where TSeverity : struct
{
    /// <summary>
    /// Sets up the base model of evaluation
    /// </summary>
    protected EvaluationModel()
    {
        // The lists are built once per instance in underlying-value order. The struct constraint
        // admits non-enum types, and Enum.GetValues throws ArgumentException for them. Frequency
        // and Severity stay null until chosen.
        Severities = Enum.GetValues(typeof(TSeverity)).Cast<TSeverity>().ToList();
        Frequencies = Enum.GetValues(typeof(TFrequency)).Cast<TFrequency>().ToList();
    }

    /// <summary>Gets or sets the frequency</summary>
    public TFrequency? Frequency { get; set; }

    /// <summary>Gets the different frequencies</summary>
    [JsonIgnore]
    public IEnumerable<TFrequency> Frequencies { get; }

    /// <summary>Gets the different severities</summary>
    [JsonIgnore]
    public IEnumerable<TSeverity> Severities { get; }

    /// <summary>Gets or sets the severity</summary>
    public TSeverity? Severity { get; set; }

    /// <summary>Gets the resulting required level</summary>
    public abstract TRequiredLevel RequiredLevel { get; }

    /// <summary>Gets a value indicating whether the parameters are valid</summary>
    public abstract bool IsValid();
}
