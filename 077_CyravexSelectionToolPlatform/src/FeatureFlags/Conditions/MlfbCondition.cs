/*
 * Condition that is true only when every stored order-number pattern matches at least one order
 * number among the ordered items in the order list. Patterns use "*" as a wildcard and match the
 * whole string case-sensitively.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract(Name = "MlfbCondition")]
    public sealed class MlfbCondition : ConditionBase
    {
        public MlfbCondition(IEnumerable<string> mlfbs)
        {
            Mlfbs = mlfbs ?? throw new System.ArgumentNullException(nameof(mlfbs));
        }

        public MlfbCondition()
        {
        }

        [DataMember(Name = nameof(Mlfbs))]
        public IEnumerable<string> Mlfbs { get; set; } = new List<string>();

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            IOrderListService orderListService = serviceLocator.GetInstance<IOrderListService>();
            // Duplicate order numbers collapse in the set, since only presence matters.
            HashSet<string> mlfbsInOrderList = new HashSet<string>(
                orderListService.GetOrderedMlfbs().Select(mlfb => mlfb.OrderNumber));

            List<Regex> regexs = Mlfbs.Select(pattern => new Regex('^' + Regex.Escape(pattern).Replace("\\*", ".*") + '$')).ToList();

            // An empty pattern list gives true. Patterns ["X*", "Y1"] against {"X9"} give false
            // because "Y1" has no match.
            return regexs.All(regex => mlfbsInOrderList.Any(regex.IsMatch));
        }

        public override string ToString()
        {
            return $"([{string.Join(", ", Mlfbs)}] are present in order list)";
        }
    }
}
