/*
 * For a transponder-only ident system, hides the reader MLFB option and the reader count option.
 * It runs when TransponderAndReaderPage is the trigger.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class ShowOnlyTransponders : CommonSystemTriggeredAction
    {
        public ShowOnlyTransponders(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "TransponderAndReaderPage"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // For any other system type, visibility is left untouched. This action never sets
            // these options visible again.
            if (IdentSystemType != IdentSystemType.IdentTransponder)
            {
                return;
            }

            // Once the reader option is hidden, RfidCommunicationDevices treats it as having no
            // reader, even if a value remains.
            RfidStructureHelper.GetReaderMlfbOption(model).Visible = false;
            RfidStructureHelper.GetReaderCountOption(model).Visible = false;
        }
    }
}
