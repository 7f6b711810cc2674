using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions {
    /// <summary>
    /// Triggered action for <see cref="IwlanConstants.Options.AntennaConnectionCountWarning"/>.
    /// </summary>
    internal sealed class AntennaConnectionCountWarning : IwlanTriggeredActionBase {
        /// <summary>
        /// Initializes a new instance of the <see cref="AntennaConnectionCountWarning" /> class.
        /// </summary>
        /// <param name="serviceWrapper">The <see cref="ServiceWrapper"/> instance to use.</param>
        /// <param name="modelInitializer">The <see cref="IModelInitializer"/> instance to use.</param>
		public AntennaConnectionCountWarning(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
			: base(serviceWrapper, modelInitializer) {
		}
        

		/// <inheritdoc-child/>
        public override IEnumerable<string> Triggers {
			// Only changes to an antenna selection re-run this check.
			get { yield return IwlanConstants.Options.Antenna; }
		}


		/// <inheritdoc-child/>
		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            // Get Device
            UserSelectionConfiguratorComposition page = IwlanStructureHelper.GetDevicePage(model);
            UserSelectionConfiguratorComposition device = IwlanStructureHelper.GetDeviceComposition(model, page);
            UserSelectionConfiguratorOptionalString deviceOption = IwlanStructureHelper.GetDeviceOption(model, device);

            // Device is not selected -> Warning cannot be displayed
            if (!deviceOption.HasValue) {
                // Without a selected device there is no limit to compare against. The warning is
                // cleared and hidden so an earlier result is not left showing.
                SetWarningVisibility(model, false);
                return;
            }

            // Get interfaces
            UserSelectionConfiguratorList interfaceList = IwlanStructureHelper.GetInterfaceList(model, deviceOption);
            List<UserSelectionConfiguratorListElement> interfaceListElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, interfaceList).ToList();

            // Get connection counts
            int maxConnectionsCount = ServiceWrapper.ProductService.GetArticlePropertyValue(deviceOption.Value, IwlanConstants.ArticleProperties.AntennaConnectionsCount).AsInt();

            int rfCardCount = ServiceWrapper.ProductService.GetArticlePropertyValue(deviceOption.Value, IwlanConstants.ArticleProperties.RadioCardsCount).AsInt();
            // The device's connections are split evenly across its radio cards, and a card count
            // of 0 is treated as 1 to avoid dividing by zero. Integer division drops the
            // remainder: 5 connections on 2 cards gives 2 per interface.
            int maxConnectionsPerInterface = maxConnectionsCount / (rfCardCount == 0 ? 1 : rfCardCount);

            int currentAntennaConnectionsCount = 0;
            bool hasWarning = false;

            // Iterate over interfaces
            foreach (UserSelectionConfiguratorListElement interfaceListElement in interfaceListElements) {
                // Stop checking, as soon as we detected a warning
                if (hasWarning) {
                    // Once hasWarning is set it is never reset, because every remaining interface
                    // is skipped before its sum is compared.
                    continue;
                }

                // Get antennas of this interface
                UserSelectionConfiguratorList antennaList = IwlanStructureHelper.GetAntennaListOption(model, interfaceListElement);
                List<UserSelectionConfiguratorListElement> antennaListElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaList).ToList();

                // Get connection counts for each antenna
                foreach (UserSelectionConfiguratorListElement antennaListElement in antennaListElements) {
                    UserSelectionConfiguratorOptionalString antennaOption = IwlanStructureHelper.GetAntennaOption(model, antennaListElement);
                    if (antennaOption.HasValue) {

                        // A direct-connection-only antenna uses exactly one connection, whatever
                        // its own connection count says.
                        if (ServiceWrapper.ProductService.GetArticlePropertyValue(antennaOption.Value, IwlanConstants.ArticleProperties.DirectConnectionOnly).AsBool()) {
                            // This antenna can only be connected directly -> Count it once
                            currentAntennaConnectionsCount++;
                        } else {
                            // Count the connections of this antenna
                            int currentAntennaConnections = ServiceWrapper.ProductService.GetArticlePropertyValue(antennaOption.Value, IwlanConstants.ArticleProperties.AntennaConnectionsCount).AsInt();
                            currentAntennaConnectionsCount += currentAntennaConnections;
                        }
                    }
                }

                // Each interface is checked against its own share, not the device total. Resetting
                // the sum keeps one interface's antennas from counting toward the next.
                hasWarning = currentAntennaConnectionsCount > maxConnectionsPerInterface;
                currentAntennaConnectionsCount = 0;
            }

            SetWarningVisibility(model, hasWarning);
		}

        /// <summary>
        /// Sets the visibility of the antenna connections count warning.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="hasWarning">Whether or not to show the warning.</param>
        private static void SetWarningVisibility(IGraph model, bool hasWarning) {
            // Value and visibility are always set together, so a hidden warning never holds true.
            UserSelectionConfiguratorOptionalBool warning = IwlanStructureHelper.AntennaConnectionCountWarning(model);
            warning.Value = hasWarning;
            warning.Visible = hasWarning;
        }
    }
}
