/*
 * All of the checking logic is inherited; this class only sets the rule level and adds a
 * device-type filter that runs after the base When succeeds.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter
{
    /// <summary>
    /// Warning variant of the shared unplugged-modules check, restricted to devices of type
    /// DalrilinRelais.
    /// </summary>
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        #region Constructors

        public UnpluggedModulesInDeviceRule()
        {
            RuleType = Rule.RuleTypes.Warning;
        }

        #endregion

        #region Override Methods

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => DeviceTypes.DalrilinRelais == d.DeviceTypeId);
        }

        #endregion
    }
}
