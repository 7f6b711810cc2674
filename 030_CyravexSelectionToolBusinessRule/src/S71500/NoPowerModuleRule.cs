/*
 * Adds S7_1500 filtering and navigation data to the shared no-power-module check. When combines
 * the base condition with IterateDevices over the S7_1500 type test. The two properties give the
 * fixed module and text identifiers used for navigation.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using Base;
    using Cyravex.Business.Rules;

    public class NoPowerModuleRule : BaseNoPowerModuleRule, IAcknowledgeableRule, IRuleWithNavigation
    {
        #region Public Properties

        public string ModuleName
        {
            get { return "Dc24VoltConfigurator"; }
        }

        public string TextId
        {
            get { return "SolutionNavigation.Dc24VConfigurator"; }
        }

        #endregion Public Properties

        #region Public Methods

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Public Methods
    }
}
