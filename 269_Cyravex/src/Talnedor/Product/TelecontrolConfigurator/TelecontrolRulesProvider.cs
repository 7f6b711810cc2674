/*
 * Supplies the telecontrol rules to the rules manager: GetRulesGroups yields a single group that
 * applies to devices whose type id is "ET200_SP" and draws its rules from Et200SpRules.
 */
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Rules;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator
{
    public class TelecontrolRulesProvider : BaseRulesProvider
    {
        public override IEnumerable<IRulesGroup> GetRulesGroups()
        {
            #region ET200_SP
            yield return CreateRulesGroup<Device>(
                d => d.DeviceTypeId == "ET200_SP",
                Et200SpRules);
            #endregion
        }

        #region Et200_SP rules
        /// <summary>
        /// Iterator property, so each enumeration creates a new
        /// Et200SpCpuAutomaticallyCreatedInfoRule instance.
        /// </summary>
        private IEnumerable<IRule> Et200SpRules
        {
            get
            {
                yield return new Et200SpCpuAutomaticallyCreatedInfoRule();
            }
        } 
        #endregion
    }
}
