/*
 * Creates the items of the Selectivity page's module list. Each new element of the list named
 * SelectivityModules gets a ModuleMlfb string and a ModuleCount integer limited to 0 through 999,
 * and is shown through a ModuleViewModel. Any other list name makes both creation methods throw
 * SitopAccessoryConfiguratorException.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;

public class SitopAccessoryModelInitializer : ModelInitializer
{
    public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
    {
        // Because of the null-forgiving operator, an element without a parent list fails with
        // NullReferenceException instead of the configurator exception below.
        if (core.GetParentList(listElementModel)!.Name == "SelectivityModules")
        {
            return new ModuleViewModel(core, listElementModel);
        }

        throw new SitopAccessoryConfiguratorException("Tried to create ViewModel for unknown list type.");
    }

    public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
    {
        if (list.Name == "SelectivityModules")
        {
            InitializeModules(model, element);

            return;
        }

        throw new SitopAccessoryConfiguratorException("Tried to create list element for unknown list type.");
    }

    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
    {
        option.ClearValue();
    }

    void InitializeModules(IGraph model, UserSelectionConfiguratorListElement element)
    {
        // These option names match the ModuleMlfb and ModuleCount entries the repairer writes for
        // each list index.
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ModuleMlfb", element, this, false);
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "ModuleCount", element, this, Constants.MinModulesCount, Constants.MaxModulesCount, false);
    }
}
