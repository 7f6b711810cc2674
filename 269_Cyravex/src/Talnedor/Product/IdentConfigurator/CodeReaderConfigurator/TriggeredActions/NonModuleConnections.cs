/*
 * Offers the non-module connection types of the selected code reader, mobile or stationary,
 * through NonModuleConnectionsBase. This class supplies the reader and the available values and
 * lists the options that retrigger the update.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class NonModuleConnections : NonModuleConnectionsBase
    {
        public NonModuleConnections(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) 
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CameraAndLensPage";
                yield return "CodeReaderMlfb";
                yield return "MobileCodeReaderMlfb";
                yield return "ConnectionType";
                yield return "ReaderCommunicationType";
            }
        }

        protected override IEnumerable<string> GetAvailableValues(IGraph model, string readerMlfb)
        {
            // A null reader means none is selected, so an empty list is returned without querying
            // the service.
            if (readerMlfb == null)
            {
                return Enumerable.Empty<string>();
            }

            // Otherwise the offered connection types come straight from ServiceWrapper for that
            // reader.
            return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb);
        }

        protected override string GetReaderMlfb(IGraph model)
        {
            // The reader comes from CodeReaderHelper, mobile or stationary, and is passed to
            // GetAvailableValues.
            return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
        }
    }
}
