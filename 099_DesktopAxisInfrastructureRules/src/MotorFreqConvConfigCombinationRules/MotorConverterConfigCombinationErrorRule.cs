/*
 * Reports the Error-severity entries of the motor/converter combination validation. The base class
 * selects entries whose severity is Error. GetCustomResult passes their joined text to the shared
 * state mapping with ValidationResult.Error. A Done state gives the error result type, Pending
 * stays Pending and any other state gives a calculation error.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Common.DomainModel.Commons.Enums;
using Severity = Shared.Common.DomainModel.Commons.Enums.Severity;
using ValidationState = Shared.Common.Infrastructure.Commons.ValidationState;
using Shared.Common.Infrastructure.Globalization;
using Cyravex.Plugin;

namespace Desktop.Axis.Infrastructure.Rules.MotorFreqConvConfigCombinationRules
{
    public class MotorConverterConfigCombinationErrorRule : MotorConverterConfCombiRuleBase
    {
        public override Guid RuleId
        {
            // Parsed on every read; the value differs from the info rule's, which keeps their
            // pending and result entries on a device apart.
            get { return Guid.Parse("6c3a96e7-66f1-11e7-9598-0800200c9a66"); }
        }

        public override string Name
        {
            get { return GetType().Name; }
        }

        public override Severity Severity
        {
            get { return Severity.Error; }
        }

        public MotorConverterConfigCombinationErrorRule(ISizerGlobalization globalization)
            : base(globalization)
        {
        }

        protected override TstCalculationResult GetCustomResult(string message, ValidationState validationState)
        {            
            return CreateTstCalculationResult(message, validationState, ValidationResult.Error);
        }
    }
}
