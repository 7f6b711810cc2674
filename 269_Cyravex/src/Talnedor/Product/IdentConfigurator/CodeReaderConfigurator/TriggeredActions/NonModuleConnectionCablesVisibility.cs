/*
 * Binds the non-module connection cable visibility logic of
 * NonModuleConnectionCablesVisibilityBase to code readers. It adds code reader triggers and
 * supplies the selected mobile or stationary reader.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class NonModuleConnectionCablesVisibility : NonModuleConnectionCablesVisibilityBase
    {
        public NonModuleConnectionCablesVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) 
            : base(serviceWrapper, modelInitializer)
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
                yield return "NonModuleConnection";
                yield return "ReaderCommunicationType";

                // Base triggers are appended after the code reader ones, so both sets retrigger
                // the action.
                foreach (string trigger in base.Triggers)
                {
                    yield return trigger;
                }
            }
        }

        /// <summary>
        /// The reader comes from CodeReaderHelper and may be mobile or stationary, so visibility
        /// follows either kind.
        /// </summary>
        protected override string GetReaderMlfb(IGraph model)
        {
            return CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
        }
    }
}
