/*
 * Keeps the antenna cable list in step with the chosen controller, network type and protocol.
 * Execute asks GetCommunicationProcessors for the component values that fit those three options
 * and sets the list to zero or one row through UserSelectionConfiguratorListHelper.UpdateCount.
 * UpdateArticleRows then gives every remaining row's Component option those same values. The
 * factory passed to the constructor is used only for that count update.
 */
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetAntennaCable : TelecontrolConfiguratorTriggeredAction
    {
        private readonly TelecontrolConfiguratorFactory _telecontrolConfiguratorFactory;
        public SetAntennaCable(ServiceWrapper serviceWrapper, TelecontrolConfiguratorFactory telecontrolConfiguratorFactory) : base(serviceWrapper)
        {
            _telecontrolConfiguratorFactory = telecontrolConfiguratorFactory;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Protocol";
                yield return "Controller";
                yield return "NetworkType";
                yield return "NetworkComponent";
                yield return "TelecontrolComponent";
                yield return "RailwayApplication";
                yield return "RtuType";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var antennaCableList = model.GetAntennaCableListOption();
            var controllerOption = model.GetControllerOption();
            var networkType = model.GetNetworkTypeOption();
            var protocolType = model.GetProtocolOption();
            // ToList runs the constants lookup once, so the emptiness check and UpdateArticleRows
            // see the same values.
            var items = GetCommunicationProcessors(controllerOption, networkType, protocolType).ToList();

            // The list drops to zero rows only when no component matched and the controller is not
            // CompactRtu3000C. GetCommunicationProcessors has no case for CompactRtu3000C, so that
            // controller always reaches the one-row path with an empty item list.
            if (!items.Any()
             && !controllerOption.ValueIsEqualTo("CompactRtu3000C"))
            {
                UserSelectionConfiguratorListHelper.UpdateCount(model, antennaCableList, 0, _telecontrolConfiguratorFactory);
                // Rows that remain after the count update are still refreshed, here with the empty
                // list.
                UpdateArticleRows(model, antennaCableList, items);
                return;
            }

            UserSelectionConfiguratorListHelper.UpdateCount(model, antennaCableList, 1, _telecontrolConfiguratorFactory);
            UpdateArticleRows(model, antennaCableList, items);
        }
        /// <summary>
        /// Returns nothing unless controller, protocol and network type all hold a value. The
        /// controller value then picks the constants class, and each class uses a different subset
        /// of the options, with S7_1500 using none. Any other controller value falls to the empty
        /// default.
        /// </summary>
        private static IEnumerable<string> GetCommunicationProcessors(UserSelectionConfiguratorOptionalString controllerOption,
                                                                      UserSelectionConfiguratorOptionalString networkType,
                                                                      UserSelectionConfiguratorOptionalString protocolType)
        {
            if (!controllerOption.HasValue || !protocolType.HasValue || !networkType.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            switch (controllerOption.Value)
            {
                case "S7_1200":
                    return S71200Constants.GetTelecontrolComponents(protocolType, networkType);
                case "ET200_SP":
                    return Et200SpConstants.GetTelecontrolComponents(protocolType);
                case "S7_1500":
                    return S71500Constants.TelecontrolComponents();
                case "S7_300":
                    return S7300Constants.GetTelecontrolComponents(protocolType);
                case "S7_400":
                    return S7400Constants.GetTelecontrolComponents(protocolType);
                default:
                    return Enumerable.Empty<string>();
            }
        }
        private void UpdateArticleRows(IGraph model, UserSelectionConfiguratorList antennaCableList, IReadOnlyList<string> items)
        {
            var antennaItemRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaCableList).ToList();
            foreach (var antennaItemRow in antennaItemRows)
            {
                var componentOption = model.GetAntennaItemOption(antennaItemRow, "Component");
                // Every row gets the same item list, including an empty one.
                SetAvailableValuesAndTrySelectValue(componentOption, items);
            }
        }
    }
}
