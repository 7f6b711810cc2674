/*
 * Offers the connection types that fit the selected reader and selects one when possible, hiding
 * the ConnectionType option when no reader is chosen. Subclasses say how the reader MLFB is found
 * and whether it supports IO-Link, communication modules or other connections. GetConnectionTypes
 * is also protected, so derived classes can reuse the same list.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    // ReSharper disable once InconsistentNaming
    internal abstract class ConnectionTypesBase : IdentTriggeredActionBase
    {
        protected ConnectionTypesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerMlfb = GetReaderMlfb(model);

            UserSelectionConfiguratorOptionalString connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);
            // With no reader, the option is only hidden; its available values and current value
            // are left unchanged.
            if (readerMlfb != null)
            {
                connectionTypeOption.Visible = true;
                IEnumerable<string> connectionTypes = GetConnectionTypes(model, readerMlfb);
                // The list may be empty, for example a reader with neither modules nor other
                // connections; how the option handles that is decided inside
                // SetAvailableValuesAndTrySelectValue.
                SetAvailableValuesAndTrySelectValue(connectionTypeOption, connectionTypes);
            }
            else
            {
                connectionTypeOption.Visible = false;
            }
        }

        /// <summary>
        /// IO-Link readers get only IO-Link master types, and the other readers only module or
        /// other types; the two groups are never mixed. For example, an IO-Link reader with the
        /// default ShowSiemensIoLinkMaster yields ForeignIoLinkMaster and then SiemensIoLinkMaster.
        /// </summary>
        protected IEnumerable<string> GetConnectionTypes(IGraph model, string readerMlfb)
        {
            if (HasIoLink(model, readerMlfb))
            {
                yield return "RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster";
                if (ShowSiemensIoLinkMaster())
                {
                    yield return "RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster";
                }
            }
            else
            {
                if (HasCommunicationModules(model, readerMlfb))
                {
                    yield return "RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule";
                }

                if (HasNonModuleConnections(model, readerMlfb))
                {
                    yield return "RfidConfigurator.CommunicationPage.ConnectionType.Other";
                }
            }
        }

        protected abstract string GetReaderMlfb(IGraph model);

        protected abstract bool HasCommunicationModules(IGraph model, string readerMlfb);

        protected abstract bool HasIoLink(IGraph model, string readerMlfb);

        protected abstract bool HasNonModuleConnections(IGraph model, string readerMlfb);

        /// <summary>
        /// Default keeps the SiemensIoLinkMaster entry; a subclass returns false to offer only the
        /// foreign master for IO-Link readers.
        /// </summary>
        protected virtual bool ShowSiemensIoLinkMaster()
        {
            return true;
        }
    }
}
