using System;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.LineModule;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// A rule to check if there is no Order number.
    /// </summary>
    public class EmptyLineModuleWarningRule : EmptyConverterRuleBase
    {
        /// <summary>
        /// Name of the rule.
        /// </summary>
        public override string Name => GetType().Name;
        
       
        /// <summary>
        /// This id has to stay fixed, because results are stored and looked up under it.
        /// </summary>
        public override Guid RuleId => Guid.Parse("6c3abdf7-66f1-11e7-9598-0800200c9a66");

        /// <summary>
        /// The id is compared as a string, so it must have the same format as the ids held by the
        /// devices.
        /// </summary>
        protected override string DeviceTypeId => LineModuleDeviceType.SizerDeviceTypeId.ToString();

        protected override string TitleId => "ID_NoSelectedLineModule";

        protected override string MessageId => "ID_MsgNoSelectedLineModule";
    }
}
