/*
 * Chooses the values and the selection of the reader communication type option from what the
 * connection type option currently offers. SetValues is called by subclasses with the reader
 * article number option. It fetches the communication type option and hands both to the private
 * decision method. That method branches on whether the connection types include a non-IO-Link
 * module or Siemens IO-Link master entry; otherwise it either picks Other or empties the option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class ReaderCommunicationTypeBase : CommonSystemTriggeredAction
    {
        #region Constructors

        internal ReaderCommunicationTypeBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion

        #region Properties

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationPage";
                yield return "ReaderCommunicationType";
                yield return "ConnectionType";
                yield return "CodeReaderMlfb";
            }
        }

        #endregion

        #region Methods

        #region Public Methods

        protected void SetValues(IGraph model, UserSelectionConfiguratorOptionalString mlfbOption)
        {
            var readerCommunicationTypeOption = CommonStructureHelper.GetReaderCommunicationTypeOption(model);

            SetReaderCommunicationTypeOption(model, readerCommunicationTypeOption, mlfbOption.Value);
        }

        #endregion

        #region Private Methods

        private void SetEmptyValue(UserSelectionConfiguratorOptionalString readerCommunicationTypeOption)
        {
            // The value is cleared before the empty list is applied, so no earlier selection
            // survives.
            readerCommunicationTypeOption.ClearValue();

            SetAvailableValuesAndSelectValue(readerCommunicationTypeOption, Enumerable.Empty<string>());
        }

        private void SetReaderCommunicationTypeOption(IGraph model, UserSelectionConfiguratorOptionalString readerCommunicationTypeOption, string readerMlfb)
        {
            var connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);

            // When Other is offered as a connection type, the reader communication types widen
            // from the single communication-module entry to the full shared list.
            var isOtherConnectionTypeAvailable = connectionTypeOption.AvailableValues.Any(item =>
                item.Equals("RfidConfigurator.CommunicationPage.ConnectionType.Other"));

            if (connectionTypeOption.AvailableValues.Any(item =>
                    item.Equals("RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule") ||
                    item.Equals("RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster")))
            {
                var availableCommunicationTypes = !isOtherConnectionTypeAvailable
                    ? Enumerable.Repeat("RfidConfigurator.CommunicationPage.ReaderCommunicationType.CommunicationModule", 1)
                    : CommonConstantLists.CommunicationTypes;

                // If the option still has a value after this call, nothing else changes; the
                // fallbacks below run only when no value remains.
                SetAvailableValuesAndTrySelectValue(readerCommunicationTypeOption, availableCommunicationTypes);

                if (readerCommunicationTypeOption.HasValue)
                {
                    return;
                }

                // With no value left, a reader that has an alternative selection gets Other;
                // otherwise the first available value is taken. An empty list leaves the option
                // without a value.
                if (ServiceWrapper.HasAlternativeSelection(readerMlfb))
                {
                    readerCommunicationTypeOption.Value = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other";
                    return;
                }

                if (readerCommunicationTypeOption.AvailableValues.Any())
                {
                    readerCommunicationTypeOption.Value = readerCommunicationTypeOption.AvailableValues.First();
                    return;
                }
            }
            else
            {
                // In this branch the available values are not rewritten, and Other is set directly
                // when the connection types offer it.
                if (isOtherConnectionTypeAvailable)
                {
                    readerCommunicationTypeOption.Value = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other";
                    return;
                }

                // When neither the module entries nor Other are offered, the value is cleared and
                // the option gets an empty list.
                SetEmptyValue(readerCommunicationTypeOption);
                return;
            }
        }

        #endregion

        #endregion
    }
}
