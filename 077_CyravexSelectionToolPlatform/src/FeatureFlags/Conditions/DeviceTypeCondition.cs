/*
 * Condition that is true only when every stored device-type pattern matches at least one device
 * type present in the order list. Patterns use "*" as a wildcard and match the whole id
 * case-sensitively.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract(Name = "DeviceTypeCondition")]
    public sealed class DeviceTypeCondition : ConditionBase
    {
        public DeviceTypeCondition(IEnumerable<string> mlfbs)
        {
            // A null sequence throws. The sequence itself is kept, not copied.
            DeviceTypes = mlfbs ?? throw new System.ArgumentNullException(nameof(mlfbs));
        }

        public DeviceTypeCondition()
        {
        }

        [DataMember(Name = nameof(DeviceTypes))]
        public IEnumerable<string> DeviceTypes { get; set; } = new List<string>();

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            IOrderListService orderListService = serviceLocator.GetInstance<IOrderListService>();
            // Builds a fresh order-list model from null arguments and an empty item list. It keeps
            // only groupings whose container is a Device and collects their type ids into a set.
            HashSet<string> deviceTypesInOrderList = new HashSet<string>(
                orderListService.GetTreeOfDevices(new global::Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface.OrderListModernModel(null, null), new List<OrderItemViewModel>()).Select(item => item.OrderGrouping.Container).OfType<Device>().Select(device => device.DeviceTypeId) );

            List<Regex> regexs = DeviceTypes.Select(pattern => new Regex('^' + Regex.Escape(pattern).Replace("\\*", ".*") + '$')).ToList();

            // All over an empty pattern list is true. Patterns ["A*", "B"] against ids {"A1", "C"}
            // give false because "B" matches nothing.
            return regexs.All(regex => deviceTypesInOrderList.Any(regex.IsMatch));
        }

        public override string ToString()
        {
            return $"([{string.Join(", ", DeviceTypes)}] are present in order list)";
        }
    }
}
