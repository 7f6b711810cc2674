namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     The ET 200SP is only allowed to have 2 Fail-safe ASi CM modules behind one ASi-Master
    /// </summary>
    public class AsiFcmMaxTwoInAsiMasterNetworkRule : BaseFcmAsiMasterRule
    {
        public AsiFcmMaxTwoInAsiMasterNetworkRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Three or more fail-safe ASi modules behind one master are an error.
        /// </summary>
        protected override bool IsConstraintViolation(int safetyCounter)
        {
            return safetyCounter > 2;
        }
    }
}
