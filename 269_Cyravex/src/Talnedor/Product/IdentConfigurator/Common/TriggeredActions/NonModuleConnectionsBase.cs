/*
 * Decides whether the non-module connection option is shown and, when it is, which values it
 * offers. Execute first reads whether the user picked the Other connection or reader communication
 * type. It then asks the subclass for the reader article number and the raw list of values, and
 * combines the three into one visibility flag. Subclasses supply GetReaderMlfb and
 * GetAvailableValues, and they may override ShowReader to change the reader test.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class NonModuleConnectionsBase : CommonSystemTriggeredAction
    {
        #region Constructors

        protected NonModuleConnectionsBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph,
            currentDevice)
        {
        }

        #endregion

        #region Methods

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var isOtherConnectionSelected = false;

            // Only code reader, RFID and rugged field systems test the Other choice. Any other
            // system type leaves the flag false, so the option ends up hidden.
            switch (IdentSystemType)
            {
                case IdentSystemType.CodeReaderSystems:

                    isOtherConnectionSelected = CommonStructureHelper.GetConnectionTypeOption(model)
                        .ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.Other");

                    break;
                case IdentSystemType.RfidSystems:
                case IdentSystemType.RuggedField:

                    isOtherConnectionSelected = CommonStructureHelper.GetReaderCommunicationTypeOption(model)
                        .ValueIsEqualTo("RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other");

                    break;
            }

            var readerMlfb = GetReaderMlfb(model);

            // The foreign IO-Link master entry is never offered, and Except also drops duplicate
            // entries. ToList keeps the subclass enumeration from running again for Any and for
            // the later call.
            var availableValues = GetAvailableValues(model, readerMlfb)
                .Except(EnumerableExtensions.Yield("RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster"))
                .ToList();

            var visible = isOtherConnectionSelected && ShowReader(readerMlfb) && availableValues.Any();

            var option = CommonStructureHelper.GetNonModuleConnectionOption(model);

            option.Visible = visible;

            // A hidden option returns before its values are touched, so it keeps whatever
            // available values and selection it already had.
            if (!visible)
            {
                return;
            }

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        protected abstract IEnumerable<string> GetAvailableValues(IGraph model, string readerMlfb);

        protected abstract string GetReaderMlfb(IGraph model);

        protected virtual bool ShowReader(string readerMlfb) => readerMlfb != null;

        #endregion
    }
}
