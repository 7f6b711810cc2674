/*
 * Gives a module count option the default of 1 once a module article number is chosen and no count
 * exists yet. Subclasses call UpdateCountOption with the matching pair of options.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class SetDefaultNumericValuesBase : CommonSystemTriggeredAction
    {
        protected void UpdateCountOption(UserSelectionConfiguratorOptionalValueBase moduleMlfbOption, UserSelectionConfiguratorOptionalInt moduleCountOption)
        {
            // Without a module article number nothing changes, so a count is never set for a
            // missing module.
            if (!moduleMlfbOption.HasValue)
            {
                return;
            }

            if (!moduleCountOption.Visible)
            {
                // A hidden count gets the default only for code reader, RFID and handheld systems;
                // for other system types such as rugged field it stays empty.
                if (IdentSystemType == IdentSystemType.CodeReaderSystems
                    || IdentSystemType == IdentSystemType.RfidSystems
                    || IdentSystemType == IdentSystemType.HandheldSystems)
                {
                    if (moduleCountOption.HasValue)
                    {
                        return;
                    }
                    moduleCountOption.Value = 1;
                }
            }
            else
            {
                // A visible count gets 1 for any system type, and an existing value is never
                // overwritten in either branch.
                if (moduleCountOption.HasValue)
                {
                    return;
                }
                moduleCountOption.Value = 1;
            }
        }

        #region Constructors

        protected SetDefaultNumericValuesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion
    }
}
