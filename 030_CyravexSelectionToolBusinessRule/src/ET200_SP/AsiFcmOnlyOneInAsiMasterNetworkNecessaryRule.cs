namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     If the ET 200SP has 2 Fail-safe ASi CM modules behind one ASi-Master a isolator is necessary
    /// </summary>
    public class AsiFcmOnlyOneInAsiMasterNetworkNecessaryRule : BaseFcmAsiMasterRule
    {
        public AsiFcmOnlyOneInAsiMasterNetworkNecessaryRule()
        {
            RuleType = "Info";
        }

        /// <summary>
        /// Exactly two behind one master gives a hint; more than two are handled by
        /// AsiFcmMaxTwoInAsiMasterNetworkRule.
        /// </summary>
        protected override bool IsConstraintViolation(int safetyCounter)
        {
            return safetyCounter == 2;
        }
    }
}
