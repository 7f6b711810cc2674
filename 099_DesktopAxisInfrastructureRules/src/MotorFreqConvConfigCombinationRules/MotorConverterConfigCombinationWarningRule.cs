/*
 * Warning-severity form of the motor-converter combination rule. It builds its custom results
 * through CreateTstCalculationResult with ValidationResult.Warning.
 */
namespace Desktop.Axis.Infrastructure.Rules.MotorFreqConvConfigCombinationRules;

using System;
using Desktop.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;

/// <summary>
///     Warning rule for motor-converter configuration combination check
/// </summary>
public class MotorConverterConfigCombinationWarningRule : MotorConverterConfCombiRuleBase
{
    public override Guid RuleId => Guid.Parse("6c3a96e6-66f1-11e7-9598-0800200c9a66");

    /// <summary>
    /// GetType returns the runtime type, so a subclass reports its own class name.
    /// </summary>
    public override string Name => GetType()
        .Name;

    public override Severity Severity => Severity.Warning;

    public MotorConverterConfigCombinationWarningRule(ISizerGlobalization globalization)
        : base(globalization)
    {
    }

    protected override TstCalculationResult GetCustomResult(string message, ValidationState validationState) =>
        CreateTstCalculationResult(message,
            validationState,
            ValidationResult.Warning);
}
