/*
 * Keeps the readers-per-communication-module count within the maximum allowed for the chosen
 * communication module and reader. Subclasses call UpdateOption with the reader article number
 * option. It looks up the limit according to the selected communication type, IO-Link or
 * communication module. DefineProperties then caps the value and sets Active, and
 * ResetValueIfNecessary forces an inactive count back to 1. Only the communication module article
 * number is listed as a trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class ReaderCountPerCommunicationModuleValueBase : CommonSystemTriggeredAction
    {
        #region Constructors

        internal ReaderCountPerCommunicationModuleValueBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion

        #region Properties

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
            }
        }

        #endregion

        #region Methods

        #region Public Methods

        protected void UpdateOption(IGraph model, UserSelectionConfiguratorOptionalString readerMlfbOption)
        {
            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            var readerCountPerCommunicationModuleOption = CommonStructureHelper.GetReaderCountPerCommunicationModuleOption(model);

            var communicationModuleMlfb = communicationModuleMlfbOption.Value;
            var readerMlfb = readerMlfbOption.Value;

            // The two tests are independent. If both are true, the communication-module limit is
            // applied second and decides the final bounds. If neither is true, the option is left
            // as it is.
            if (CommunicationTypeHelper.IsIoLinkCommunicationTypeSelected(model))
            {
                SetIoLinkValue(communicationModuleMlfb, readerMlfb, readerCountPerCommunicationModuleOption);
            }

            if (CommunicationTypeHelper.IsCommunicationModuleTypeSelected(model))
            {
                SetCommunicationModuleValue(model, communicationModuleMlfb, readerMlfb, readerCountPerCommunicationModuleOption);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Example: a limit of 4 with a value of 6 sets MaxValue to 4, lowers the value to 4 and
        /// keeps the option active. A limit of 1 lowers any larger value to 1 and makes the option
        /// inactive, since there is nothing left to choose.
        /// </summary>
        private static void DefineProperties(UserSelectionConfiguratorOptionalInt option, int maxReaderCount)
        {
            option.MaxValue = maxReaderCount;

            if (option.HasValue && option.Value > maxReaderCount)
            {
                option.Value = maxReaderCount;
            }

            option.Active = maxReaderCount > 1;
        }

        /// <summary>
        /// An option without a value is left empty. An inactive option holding any value other than
        /// 1 is set to 1.
        /// </summary>
        private static void ResetValueIfNecessary(UserSelectionConfiguratorOptionalInt readerCountPerCommunicationModuleOption)
        {
            if (!readerCountPerCommunicationModuleOption.HasValue)
            {
                return;
            }

            if (!readerCountPerCommunicationModuleOption.Active && readerCountPerCommunicationModuleOption.Value != 1)
            {
                readerCountPerCommunicationModuleOption.Value = 1;
            }
        }

        private void SetCommunicationModuleValue(IGraph model, string communicationModuleMlfb, string readerMlfb,
            UserSelectionConfiguratorOptionalInt readerCountPerCommunicationModuleOption)
        {
            var maxReaderCountOfCommunicationModule = IdentCommunicationHelper.GetMaxReaderCount(ServiceWrapper.ProductService, communicationModuleMlfb, readerMlfb);

            var maxReaderCountFromContext = GetMaxFromContext(model, "MaxReadersPerCommunicationModule");

            // The smaller limit wins: a module allowing 8 readers with a context maximum of 4
            // gives 4.
            var maxReaderCount = Math.Min(maxReaderCountOfCommunicationModule, maxReaderCountFromContext);

            DefineProperties(readerCountPerCommunicationModuleOption, maxReaderCount);

            ResetValueIfNecessary(readerCountPerCommunicationModuleOption);
        }

        private void SetIoLinkValue(string communicationModuleMlfb, string readerMlfb, UserSelectionConfiguratorOptionalInt readerCountPerCommunicationModuleOption)
        {
            // IO-Link uses the device-count limit alone, with no context maximum.
            var maxReaderCountOfCommunicationModule = IdentCommunicationHelper.GetMaxIoLinkDevicesCount(ServiceWrapper.ProductService, communicationModuleMlfb, readerMlfb);

            DefineProperties(readerCountPerCommunicationModuleOption, maxReaderCountOfCommunicationModule);

            ResetValueIfNecessary(readerCountPerCommunicationModuleOption);
        }

        #endregion

        #endregion
    }
}
