/*
 * Fills the reader communication type from whichever code reader is chosen. It adds the mobile
 * reader option to the triggers inherited from ReaderCommunicationTypeBase. The base SetValues
 * does the work, and this class only decides which reader option to pass to it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class MobileReaderCommunicationType : ReaderCommunicationTypeBase
    {
        public MobileReaderCommunicationType(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                foreach (string trigger in base.Triggers)
                {
                    yield return trigger;
                }

                yield return "MobileCodeReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Does nothing unless the ident system type is code reader systems.
            if (IdentSystemType != IdentSystemType.CodeReaderSystems)
            {
                return;
            }

            UserSelectionConfiguratorOptionalString mobileReaderMlfbOption = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);
            UserSelectionConfiguratorOptionalString stationaryReaderMlfbOption = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            // The mobile reader wins when both options have a value. If neither has one, SetValues
            // is not called and the previous values stay.
            if (mobileReaderMlfbOption.HasValue)
            {
                SetValues(model, mobileReaderMlfbOption);
            }
            else if (stationaryReaderMlfbOption.HasValue)
            {
                SetValues(model, stationaryReaderMlfbOption);
            }
        }
    }
}
