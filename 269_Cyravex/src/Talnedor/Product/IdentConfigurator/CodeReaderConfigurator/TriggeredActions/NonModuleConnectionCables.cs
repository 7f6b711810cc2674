/*
 * Binds the shared non-module connection cable logic of NonModuleConnectionCablesBase to code
 * readers. It names the options that retrigger that logic and tells the base which reader to use.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class NonModuleConnectionCables : NonModuleConnectionCablesBase
    {
        public NonModuleConnectionCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) 
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// These cover the reader choice, connection settings, preassembled-cable choice and
        /// communication type, so the cables are recomputed when any of them changes.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CameraAndLensPage";
                yield return "CodeReaderMlfb";
                yield return "MobileCodeReaderMlfb";
                yield return "ConnectionType";
                yield return "NonModuleConnection";
                yield return "UsePreassembledCable";
                yield return "ReaderCommunicationType";
            }
        }

        /// <summary>
        /// Supplies the mobile or stationary reader from CodeReaderHelper, so the same cable logic
        /// serves both kinds of reader.
        /// </summary>
        protected override string GetReaderMlfb(IGraph model)
        {
            return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
        }
    }
}
