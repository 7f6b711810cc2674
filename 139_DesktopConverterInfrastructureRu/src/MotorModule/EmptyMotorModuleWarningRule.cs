using System;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
    /// <summary>
    /// Checks that motor module is assigned on an axis.
    /// </summary>
    public class EmptyMotorModuleWarningRule : EmptyConverterRuleBase
    {
        public override string Name => GetType().Name;


        /// <summary>
        /// Gets the unique ID for the rule .
        /// </summary>
        public override Guid RuleId
        {
            // The id is fixed and should not change, because stored results use it as their key.
            get { return Guid.Parse("6c3abe00-66f1-11e7-9598-0800200c9a66"); }
        }

        /// <summary>
        /// Gets the unique device type ID for the rule.
        /// </summary>
        protected override string DeviceTypeId => MotorModuleDeviceType.SizerDeviceTypeId.ToString();

        /// <summary>
        /// Gets the title Id of the rule.
        /// </summary>
        protected override string TitleId => "ID_NoSelectedMotorModule";

        /// <summary>
        /// Gets the message Id of the rule.
        /// </summary>
        protected override string MessageId => "ID_MsgNoSelectedMotorModule";

    }
}
