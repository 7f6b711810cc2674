/*
 * Walks every antenna item row of the antenna cable list and, inside each one, every row of its
 * antennas list, giving each unset factor option its minimum value.
 */
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetSystemAntennaItemAntennasFactor : TelecontrolConfiguratorTriggeredAction
    {
        public SetSystemAntennaItemAntennasFactor(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Antennas";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var antennaCableList = model.GetAntennaCableListOption();
            var antennaItemRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaCableList).ToList();

            // Nesting is two levels deep, cable list rows and then the antennas of each row, so an
            // empty cable list does nothing.
            foreach (var antennaItemRow in antennaItemRows)
            {
                SetDefaultAntennaFactorOption(model, antennaItemRow);
            }
        }

        /// <summary>
        /// Factors that are already set are kept, and only an option with no value receives
        /// MinValue. With a factor range of 1 to 8, for example, a fresh row gets the factor 1
        /// while a row already set to 4 stays at 4.
        /// </summary>
        private static void SetDefaultAntennaFactorOption(IGraph model, UserSelectionConfiguratorListElement antennaItemRow)
        {
            var antennasList = model.GetAntennaItemAntennasList(antennaItemRow);
            var antennaItemRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennasList).ToList();
            foreach (var antennaRow in antennaItemRows)
            {
                var factorOption = model.GetAntennaItemAntennasFactorOption(antennaRow);
                if (!factorOption.HasValue)
                {
                    factorOption.Value = factorOption.MinValue;
                }
            }
        }
    }
}
