/*
 * Keeps a cable group's "no cables" message and its support text in step with the user's cable
 * choice. It reads the group's use-preassembled option. It then shows both texts only when none of
 * the selection lists or options for the chosen cable kind are visible, and it fills in the
 * matching message and support text ids. Subclasses call UpdateNoCablesInformation and can
 * override GetInformationTextId to change the support text for the unassembled case.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class UpdateCableGroupBase : CommonSystemTriggeredAction
    {
        protected UpdateCableGroupBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Default support text id. It is read only in the unassembled branch of
        /// UpdateNoCablesInformation, because the preassembled branch always writes the fixed
        /// support id.
        /// </summary>
        protected virtual string GetInformationTextId(IGraph model)
        {
            return "RfidConfigurator.CableGroup.Support";
        }

        /// <summary>
        /// Returns true only when all four elements are hidden: manual assembly list, ordered plugs
        /// list, preassembled cables option and extension cables option. That result is what makes
        /// the "no preassembled articles" message visible.
        /// </summary>
        private static bool HasPreassembledCables(IGraph model,
            UserSelectionConfiguratorComposition cableGroup)
        {
            var manualAssemblyVisible = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup).Visible;
            var orderedPlugsVisible = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup).Visible;
            var selectCableTypeVisible = CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup).Visible;
            var extensionCablesVisible = CommonStructureHelper.GetExtensionCablesOption(model, cableGroup).Visible;

            return !manualAssemblyVisible && !orderedPlugsVisible && !selectCableTypeVisible && !extensionCablesVisible;
        }

        /// <summary>
        /// Same check with three elements, using the unassembled cables option in place of the two
        /// preassembled-only options.
        /// </summary>
        private static bool HasUnassembledCables(IGraph model,
            UserSelectionConfiguratorComposition cableGroup)
        {
            var manualAssemblyVisible = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup).Visible;
            var orderedPlugsVisible = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup).Visible;
            var selectCableVisible = CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup).Visible;

            return !manualAssemblyVisible && !orderedPlugsVisible && !selectCableVisible;
        }

        protected void UpdateNoCablesInformation(IGraph model,
            UserSelectionConfiguratorComposition cableGroup)
        {
            var visibleOption = CommonStructureHelper.GetNoCablesTextOption(model, cableGroup);
            var informationTextOption = CommonStructureHelper.GetNoCablesInformationOption(model, cableGroup);

            var usePreassembledOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);

            // With no answer yet, both texts are hidden and their values are left as they were.
            if (!usePreassembledOption.HasValue)
            {
                visibleOption.Visible = false;
                informationTextOption.Visible = false;

                return;
            }

            if (usePreassembledOption.Value)
            {
                visibleOption.Visible = HasPreassembledCables(model, cableGroup);
                // The support text always shares the message's visibility, so the two are shown or
                // hidden together.
                informationTextOption.Visible = visibleOption.Visible;

                // Values are written even when the texts end up hidden, so they are ready if
                // visibility changes later.
                visibleOption.Value = "RfidConfigurator.CableGroup.NoPreassembledArticles";
                informationTextOption.Value = "RfidConfigurator.CableGroup.Support";
            }
            else
            {
                visibleOption.Visible = HasUnassembledCables(model, cableGroup);
                informationTextOption.Visible = visibleOption.Visible;

                visibleOption.Value = "RfidConfigurator.CableGroup.NoUnassembledArticles";
                var text = GetInformationTextId(model);
                informationTextOption.Value = text;
            }
        }
    }
}
