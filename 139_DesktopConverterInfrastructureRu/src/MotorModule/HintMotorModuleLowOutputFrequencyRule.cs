using System;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
    /// <summary>
    /// Hints at a low output frequency of motor modules.
    /// </summary>
    public class HintMotorModuleLowOutputFrequencyRule : HintLowOutputFrequencyRuleBase
    {
        /// <summary>
        /// Indicates that rule is valid for devices of the motormodule device type.
        /// </summary>
        protected override string DeviceTypeId => MotorModuleDeviceType.SizerDeviceTypeId.ToString();

        public override Guid RuleId
        {
            // The id is fixed; the base class supplies the frequency check and this class only
            // limits it to motor modules.
            get { return Guid.Parse("D8B3CDEA-1FBF-4505-8112-F92C297B73E8"); }
        }
    }
}
