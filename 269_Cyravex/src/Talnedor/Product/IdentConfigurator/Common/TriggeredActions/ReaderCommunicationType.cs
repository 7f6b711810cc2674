/*
 * Fills the reader communication type option for RFID systems once a reader article number is
 * chosen, leaving the decision to SetValues in the base class.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class ReaderCommunicationType : ReaderCommunicationTypeBase
    {
        #region Constructors

        public ReaderCommunicationType(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion

        #region Methods

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Any other system type, such as code readers or rugged field, leaves the option
            // untouched.
            if (IdentSystemType != IdentSystemType.RfidSystems)
            {
                return;
            }
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // Without a reader article number nothing is set, since SetValues passes the reader
            // value on to the alternative-selection lookup.
            if (readerMlfbOption.HasValue)
            {
                SetValues(model, readerMlfbOption);
            }
        }

        #endregion
    }
}
