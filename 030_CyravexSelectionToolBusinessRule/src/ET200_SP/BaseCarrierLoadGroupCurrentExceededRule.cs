using Cyravex.Business.SelectionTool.Model;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     The total current of one load group exceeds the limit.
    /// </summary>
    public class BaseCarrierLoadGroupCurrentExceededRule : BaseLoadGroupCurrentExceededRuleEt200Sp
    {
        /// <summary>
        /// Restricts the load-group current check to load groups whose base unit is a BaseCarrier.
        /// </summary>
        public override bool ApplyToBaseCarrier
        {
            get { return true; }
        }
    }
}
