/*
 * For each network unit row, adjusts two boolean options of every accessory once the row's
 * Braridex platform choice is set. With the choice true, only accessories whose code belongs to
 * the KPlug article group are changed. With it false, every accessory gets one option set to true.
 * It runs on the NeedBraridexPlatform, Device and DataTransmission triggers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

/// <summary>
/// Marks key plug accessories when the row needs the Braridex platform, and marks every accessory
/// when it does not.
/// </summary>
internal class SetKeyPlugAccessory : NetworkUnitTriggeredActionBase
{
    public SetKeyPlugAccessory(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "NeedBraridexPlatform";
            yield return "Device";
            yield return "DataTransmission";
        }
    }

    protected override void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row)
    {
        UserSelectionConfiguratorOptionalBool needBraridexPlatformOption = StructureHelper.GetNeedBraridexPlatformOption(model, row);
        // Leaves the accessories untouched while the Braridex choice is unset, so nothing is set
        // from a guess.
        if (!needBraridexPlatformOption.HasValue)
        {
            return;
        }

        UserSelectionConfiguratorList accessoriesList = StructureHelper.GetAccessoriesList(model, row);

        List<UserSelectionConfiguratorListElement> accessoriesElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoriesList).ToList();

        foreach (UserSelectionConfiguratorListElement accessoriesElement in accessoriesElements)
        {
            UserSelectionConfiguratorOptionalString accessoryMlfbOption = StructureHelper.GetAccessoryMlfbOption(model, accessoriesElement);
            // The local named orderedOption holds the option returned by
            // GetAccessoryEnabledOption.
            UserSelectionConfiguratorOptionalBool orderedOption = StructureHelper.GetAccessoryEnabledOption(model, accessoriesElement);
            if (needBraridexPlatformOption.Value)
            {
                // Accessories outside the KPlug group are skipped here, so their options keep
                // whatever value they had.
                if (ServiceWrapper.ProductService.IsMemberOfArticleGroup(accessoryMlfbOption.Value, "KPlug"))
                {
                    UserSelectionConfiguratorOptionalBool enabledOption = StructureHelper.GetAccessoryOrderedOption(model, accessoriesElement);
                    // For a KPlug accessory, the option from GetAccessoryOrderedOption is set to
                    // true and the one from GetAccessoryEnabledOption is set to false.
                    enabledOption.Value = true;
                    orderedOption.Value = false;
                }
            }
            else
            {
                // When the platform is not needed, the GetAccessoryEnabledOption value is set to
                // true for every accessory, KPlug ones included.
                orderedOption.Value = true;
            }
        }
    }
}
