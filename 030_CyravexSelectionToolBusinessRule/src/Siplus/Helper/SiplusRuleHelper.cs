using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Globalization;

namespace Cyravex.SelectionTool.Business.Rules.Siplus.Helper;

/// <summary>
/// Provider for helper functions for given siplus device for validation of siplus selection
/// </summary>
public class SiplusRuleHelper
{
    /// <summary>
    /// Checks if the siplusOption is set. Returns false if the value is empty
    /// </summary>
    /// <param name="device">Device to be checked</param>
    /// <returns>true if the siplusOption is set, false if it is not set</returns>
    public static bool CheckSiplusOption(Device device)
    {
        // The property is read as a string, so a stored bool or any non-string value counts as not
        // set.
        var siplusOptionAsString = device.GetProperty("SiplusCatalog") as string;
        // "False" is compared case-sensitively; "false" would count as set.
        return !string.IsNullOrEmpty(siplusOptionAsString) && siplusOptionAsString != "False";
    }

    /// <summary>
    /// Checks if property module extreme rail is of the correct type
    /// </summary>
    /// <param name="device">Device to be checked</param>
    /// <param name="productService">service used to check value of property</param>
    /// <param name="deviceGraph">in this graph all pluggedModules are located</param>
    /// <param name="notSupportedArticle">the last checked module, null if no module was checked</param>
    /// <returns>true if the article is valid or empty, else returns false</returns>
    public static bool CheckSiplusExtremeRail(Device device, IProductService productService, ISolutionGraph deviceGraph, out Article notSupportedArticle)
    {
        // Stays null when the rail check passes without any module, so callers may only rely on it
        // after a false return.
        notSupportedArticle = null;
        var extremeRailAsString = device.GetProperty("SiplusExtremeRail") as string;

        // Any value other than empty or "No" turns on the module check.
        if (string.IsNullOrEmpty(extremeRailAsString) || extremeRailAsString == "No")
        {
            return true;
        }

        // The first module whose SiplusExtremeRail value is not true ends the loop; with no
        // modules the check passes.
        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);

        foreach (var module in modules)
        {
            notSupportedArticle = module;
            var propertyExtremeRail = productService.GetArticlePropertyValue(module.Mlfb, "SiplusExtremeRail");
            if (!propertyExtremeRail.AsBool())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks if property module installation height limit is of the correct type
    /// </summary>
    /// <param name="device">Device to be checked</param>
    /// <param name="productService">service used to check value of property</param>
    /// <param name="deviceGraph">in this graph all pluggedModules are located</param>
    /// <param name="notSupportedArticle">the last checked module, null if no module was checked</param>
    /// <returns>true if the article is valid or empty, else returns false</returns>
    public static bool CheckInstallationHeightLimit(Device device, IProductService productService, ISolutionGraph deviceGraph, out Article notSupportedArticle)
    {
        notSupportedArticle = null;
        var installationHeightAsString = device.GetProperty("InstallationHeight") as string;
        if (string.IsNullOrEmpty(installationHeightAsString))
        {
            return true;
        }

        // Only ET200_S gets a tolerance: heights up to 2000 pass without looking at modules. For
        // every other type any height above 0 is checked.
        var etMax = device.DeviceTypeId == "ET200_S" ? 2000 : 0;

        // The parse result is ignored; unparsable text leaves 0, which passes the limit check
        // above for every device type.
        double.TryParse(installationHeightAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out double installationHeight);
        if (installationHeight <= etMax)
        {
            return true;
        }

        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);

        foreach (var module in modules)
        {
            notSupportedArticle = module;
            var installationHeightMaxValue = productService.GetArticlePropertyValue(module.Mlfb, "InstallationHeightMax");
            var installationHeightMaxValueInt = installationHeightMaxValue.AsInt();
            // A module without InstallationHeightMax fails. Example: height 3000 with a module max
            // of 2500 fails, and so does a max of 3000 only when the height goes above it.
            if (installationHeightMaxValue.IsNull || installationHeight > installationHeightMaxValueInt)
            {
                return false;
            }
        }

        return true;
    }
}
