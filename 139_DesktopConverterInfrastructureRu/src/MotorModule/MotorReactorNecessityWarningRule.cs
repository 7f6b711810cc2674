using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
    /// <summary>
    /// Rule to check motor reactor necessity warning
    /// </summary>
    public class MotorReactorNecessityWarningRule : FlagTriggeredRuleBase
    {
        /// <summary>
        /// Name of the rule.
        /// </summary>
        public override string Name => this.GetType().Name;

        /// <summary>
        /// List  of device/group to which the rule supports.
        /// </summary>
        public override System.Guid[] DeviceorGroupTypeGuid => new[] {MotorModuleDeviceType.SizerDeviceTypeId};

        /// <summary>
        /// list of Extensible groups supported by the rule.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// Id of the rule.
        /// </summary>
        public override System.Guid RuleId => System.Guid.Parse("FD15A16F-8513-461A-A586-C573944786DE");

        /// <summary>
        /// List of persistent keys.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[]
            { "MotorReactorNecessityWarning_MoMo" };
        // supported status by the rule that has to be stored in ResultStatus.
        protected override CalculationResultType Status => CalculationResultType.Info;

        // message displayed in the Result Manager window. This is a reference id that is converted to the message in selected language.
        protected override string Title => "Sizer_ID_MotorReactorNecessityWarning_Title";

        // message displayed in the Result Manager window. This is a reference id that is converted to the message in selected language.
        protected override string Description => "Sizer_ID_MotorReactorNecessityWarning_MomoMessage";
    }
    
}
