/*
 * Holds the outcome of validating one control unit: assignment, terminal module and coupled drive
 * validation data, an optional utilization, whether a configuration exists and the configuration
 * status. Every value is set once through init accessors. Clone builds a new result from cloned
 * nested objects, and Equals and GetHashCode work member by member.
 */
using System;
using System.Collections.Generic;
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.CE.ApplicationServices.VS_ControlUnitValidation;

public sealed class ControlUnitValidationResult : ICloneable<ControlUnitValidationResult>
{
    public AssignmentValidationData AssignmentValidationData { get; init; }

    public TerminalModuleValidationData TerminalModuleValidationData { get; init; }

    public CoupledDrivesValidationData CoupledDrivesValidationData { get; init; }

    /// <summary>
    /// Null means no utilization was recorded; nullable equality treats two nulls as equal but null
    /// and any number as different.
    /// </summary>
    public double? Utilization { get; init; } = null;

    public bool HasConfig { get; init; } = false;

    public IConfigurationStatus ConfigurationStatus { get; init; }

    /// <summary>
    /// Starts the three validation data members as fresh empty objects, so a default result has
    /// them set unless an initializer replaces them.
    /// </summary>
    public ControlUnitValidationResult()
    {
        AssignmentValidationData = new AssignmentValidationData();
        TerminalModuleValidationData = new TerminalModuleValidationData();
        CoupledDrivesValidationData = new CoupledDrivesValidationData();
    }

    #region ICloneable

    /// <summary>
    /// The parameterless constructor runs first and creates empty data objects, which the
    /// initializer then overwrites with the clones; the configuration status is cloned only when
    /// present and otherwise stays null.
    /// </summary>
    public ControlUnitValidationResult Clone() => new()
    {
        AssignmentValidationData = AssignmentValidationData.CloneSafe(),
        TerminalModuleValidationData = TerminalModuleValidationData?.Clone(),
        CoupledDrivesValidationData = CoupledDrivesValidationData.CloneSafe(),
        Utilization = Utilization,
        HasConfig = HasConfig,
        ConfigurationStatus = ConfigurationStatus?.Clone(),
    };
    #endregion

    #region IEquatable

    /// <summary>
    /// The configuration status is compared through
    /// CommonFunctionsForConfigurationEngine.ConfigurationStatusesEqual rather than its own Equals;
    /// the other members use their default equality.
    /// </summary>
    public override bool Equals(object obj) => obj is ControlUnitValidationResult other &&
                                               EqualityComparer<AssignmentValidationData>.Default.Equals(AssignmentValidationData, other.AssignmentValidationData) &&
                                               EqualityComparer<TerminalModuleValidationData>.Default.Equals(TerminalModuleValidationData, other.TerminalModuleValidationData) &&
                                               EqualityComparer<CoupledDrivesValidationData>.Default.Equals(CoupledDrivesValidationData, other.CoupledDrivesValidationData) &&
                                               Utilization.Equals(other.Utilization) &&
                                               HasConfig == other.HasConfig &&
                                               CommonFunctionsForConfigurationEngine.ConfigurationStatusesEqual(ConfigurationStatus, other.ConfigurationStatus);

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(AssignmentValidationData);
        hashCode.Add(TerminalModuleValidationData);
        hashCode.Add(CoupledDrivesValidationData);
        hashCode.Add(Utilization);
        hashCode.Add(HasConfig);
        hashCode.Add(ConfigurationStatus);
        return hashCode.ToHashCode();
    }
    #endregion
}
