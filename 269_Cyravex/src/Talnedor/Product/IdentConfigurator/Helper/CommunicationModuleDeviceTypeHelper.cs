/*
 * Picks a device type id for a communication article and classifies article and device type
 * strings. The public GetPreferableDeviceType asks the product service for the article's device
 * types, removes identification-system types, and then chooses among the rest, falling back to
 * "IdentCommunication". The other two public methods are fixed string checks.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

#endregion

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper;

internal class CommunicationModuleDeviceTypeHelper
{
    /// <summary>
    /// Except yields distinct ids and drops every id found in
    /// DeviceTypes.IdentificationSystems.All; the editions filter is turned off.
    /// </summary>
    private static IEnumerable<string> GetPossibleNotIdentDeviceTypes(string communicationMlfb, IProductService productService)
    {
        IEnumerable<string> possibleDeviceTypes = productService.GetDeviceTypeIdsForArticle(communicationMlfb, EditionsFilterMode.NoFilter);
        return possibleDeviceTypes.Except(DeviceTypes.IdentificationSystems.All);
    }

    /// <summary>
    /// Priority: a hard-coded override for the article, then the first listed type that is also a
    /// controller or IO system type, then the first remaining type. Intersect keeps the order of
    /// notIdentDeviceTypes, so "first" follows the order the service returned.
    /// </summary>
    private static string? GetPreferableDeviceType(List<string> notIdentDeviceTypes, string mlfb)
    {
        List<string> possibleNotIdentModuleTypes = DeviceTypes.Controller.All.Concat(DeviceTypes.IoSystems.All).ToList();
        List<string> controllerAndIoModuleTypes = notIdentDeviceTypes.Intersect(possibleNotIdentModuleTypes).ToList();
        
        // TryGetPreferableDeviceTypeForMlfb returns an empty string when it has no mapping, and
        // IsNullOrEmpty treats that as no override.
        string? truePreferableDeviceType = CommunicationModuleDeviceTypeHelper.TryGetPreferableDeviceTypeForMlfb(mlfb);

        if (!string.IsNullOrEmpty(truePreferableDeviceType))
        {
            return truePreferableDeviceType;
        }
        
        
        if (!controllerAndIoModuleTypes.Any())
        {
            return notIdentDeviceTypes.FirstOrDefault();
        }

        string? preferableDeviceType = controllerAndIoModuleTypes.FirstOrDefault();
        
        return preferableDeviceType;
    }

    /// <summary>
    /// The override is consulted only after the service returns at least one non-identification
    /// type, so for "6GT2002-0GA10" the result is "S7_300" only in that case.
    /// </summary>
    public static string GetPreferableDeviceType(string communicationMlfb, IProductService productService)
    {
        if (string.IsNullOrEmpty(communicationMlfb))
        {
            return "IdentCommunication";
        }

        List<string> notIdentDeviceTypes = CommunicationModuleDeviceTypeHelper.GetPossibleNotIdentDeviceTypes(communicationMlfb, productService).ToList();
        if (!notIdentDeviceTypes.Any())
        {
            return "IdentCommunication";
        }

        string? preferableDeviceType = CommunicationModuleDeviceTypeHelper.GetPreferableDeviceType(notIdentDeviceTypes, communicationMlfb);
        
        return preferableDeviceType;
    }

    /// <summary>
    /// Exact matches on three article strings; these same three have explicit counts in
    /// CommonStructureHelper.GetCommunicationModuleInDeviceCount.
    /// </summary>
    public static bool IsBackplaneBusCommunicationModule(string communicationModuleMlfb)
    {
        if (communicationModuleMlfb == "6GT2002-0HD01")
        {
            return true;
        }

        if (communicationModuleMlfb == "6GT2002-0LA00")
        {
            return true;
        }

        if (communicationModuleMlfb == "6GT2002-0GA10")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Exact, case-sensitive matches on five ids; "ET200_AL", which the override returns for
    /// "6ES7147-5JD00-0BA0", is one of them.
    /// </summary>
    public static bool IsIoLinkDeviceType(string deviceType)
    {
        return deviceType == "ET200_AL" ||
               deviceType == "ET200_S" ||
               deviceType == "ET200_SP" ||
               deviceType == "S7_1200" ||
               deviceType == "ET200_PRO";
    }

    private static string? TryGetPreferableDeviceTypeForMlfb(string mlfb)
    {
        switch (mlfb)
        {
            case "6ES7147-5JD00-0BA0":
                return "ET200_AL";
            case "6GT2002-0GA10":
                return "S7_300";
            default:
                return string.Empty;
        }
    }
}
