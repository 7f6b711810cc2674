/*
 * Passes the RFID reader MLFB to the communication-device logic inherited from
 * IdentCommunicationDevices. It overrides only the reader lookup and its trigger list. It reacts
 * only to the ReaderMlfb option.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class RfidCommunicationDevices : IdentCommunicationDevices
    {
        public RfidCommunicationDevices(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// The only trigger is ReaderMlfb, so a change to any other option does not re-run this
        /// action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
            }
        }

        protected override string GetReaderMlfb(IGraph model)
        {
            UserSelectionConfiguratorOptionalString readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // A hidden reader option counts as no reader, even if it still holds a value. For
            // example, once ShowOnlyTransponders hides the option, any value left in it yields
            // null, the same as an unset option.
            if (readerMlfbOption.Visible && readerMlfbOption.HasValue)
            {
                return readerMlfbOption.Value;
            }

            return null;
        }
    }
}
