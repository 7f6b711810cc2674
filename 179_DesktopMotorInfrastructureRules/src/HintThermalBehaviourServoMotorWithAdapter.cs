/*
 * Adds an Info hint about the thermal behaviour of servo motors mounted with a gearbox adapter.
 * The class only supplies settings to the flag-triggered base rule: the rotary motor device type,
 * the ShowHint4MotorThermalBehaviour storage property, the Info status and the title and
 * description resource ids.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    /// Shows a hint for cooling servo motors in a gearbox adapter
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{" + nameof(Name) + "}")]
    public class HintThermalBehaviourServoMotorWithAdapter : FlagTriggeredRuleBase
    {
        /// <summary>
        /// A fixed string, so it does not change if the class is renamed.
        /// </summary>
        public override string Name => "HintThermalBehaviourServoMotorWithAdapter";

        public override Guid[] DeviceorGroupTypeGuid => new[] { RotaryMotorDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => System.Guid.Parse("741EE819-A269-4871-ABA7-D9BB5022C690");

        /// <summary>
        /// The storage flag the base rule watches for this hint.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ShowHint4MotorThermalBehaviour" };

        protected override CalculationResultType Status => CalculationResultType.Info;

        protected override string Title => "ID_TitleHintThermalBehaviour4ServoWithAdapter";

        protected override string Description => "ID_MsgThermalBehaviour4ServoWithGearBox";
    }
}
