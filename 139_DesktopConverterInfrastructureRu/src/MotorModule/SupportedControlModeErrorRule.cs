using System;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
    /// <summary>
    /// Rule to check the Supported Control mode for axis group for Motormodules
    /// </summary>
    public class SupportedControlModeErrorRule : SupportedControlModeErrorRuleBase
    {
        /// <summary>
        /// Constructor of the motor module supported control mode Error rule.
        /// </summary>
        /// <param name="globalization">The <see cref="ISizerGlobalization"/>.</param>

        public SupportedControlModeErrorRule(ISizerGlobalization globalization) : base(globalization)
        {
            
        }

        /// <summary>
        /// Supported device/group to which the rule supports.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new Guid[]
            { MotorModuleDeviceType.SizerDeviceTypeId, Guids4Plugin.AxisGroupTypeId };

        /// <summary>
        /// Id of the rule.
        /// </summary>
        public override Guid RuleId => Guid.Parse("5D1FF127-802B-4E24-B551-38DD14E228BF");

        /// <summary>
        /// Supported device ID.
        /// </summary>
        public override string DeviceTypeId =>  MotorModuleDeviceType.GetInstance().DeviceTypeId;

        /// <summary>
        /// SupportedControlModeErrorRuleMessageId to find the message text
        /// </summary>
        public override string DeviceTextId { get; } = "ID_MotorModule";
    }
}
