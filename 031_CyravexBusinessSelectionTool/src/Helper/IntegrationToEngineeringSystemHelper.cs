/*
 * Decides whether a device's plugged modules can be integrated into an engineering system in the
 * chosen way. It checks the integration properties in each module's product data, taking the
 * device's interface module into account.
 */
namespace Cyravex.Business.SelectionTool.Helper
{
    using System;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Graph;

    public static class IntegrationToEngineeringSystemHelper
    {



        #region Public Methods and Operators

        public static bool IsIntegrationPossibleForDevice(
            Device device,
            IProductService productService,
            ISolutionGraph deviceGraph,
            string integrationSelected = null)
        {
            // Only the first interface module found in the racks is used, and a device without one
            // is never restricted.
            var im =
                SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, productService)
                    .FirstOrDefault();
            if (im == null)
            {
                return true;
            }

            // An empty argument falls back to the device's stored choice; no choice, or
            // "NoChoice", allows everything.
            if (string.IsNullOrEmpty(integrationSelected))
            {
                integrationSelected = device.GetProperty("IntegrationToEngineeringSystem") as string;
            }

            if (string.IsNullOrEmpty(integrationSelected) || integrationSelected == "NoChoice")
            {
                return true;
            }

            // A single module that fails makes the whole device fail.
            foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
            {
                if (!IsIntegrationPossible(module.Mlfb, integrationSelected, im.Mlfb, productService))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsIntegrationPossible(string mlfb, string selectedIntegration, string mlfbIm, IProductService productService)
        {
            if (mlfb == null)
            {
                throw new ArgumentNullException("mlfb");
            }

            if (selectedIntegration == null)
            {
                throw new ArgumentNullException("selectedIntegration");
            }

            if (mlfbIm == null)
            {
                throw new ArgumentNullException("mlfbIm");
            }

            switch (selectedIntegration)
            {
                // The interface module's groups pick the property to read, with Profibus checked
                // before Profinet. A module passes if it has any value there. An interface module
                // in neither group leaves the switch, so the result is true.
                case "IntegrationOverGsdOrGsdmlFile":
                    {
                        var articleGroups = productService.GetArticleGroupNames(mlfbIm).ToList();

                        if (articleGroups.Contains("Profibus"))
                        {
                            return productService.GetArticlePropertyValues(mlfb, "GsdVersionRevisionProfibus").Any();
                        }
                        if (articleGroups.Contains("Profinet"))
                        {
                            return productService.GetArticlePropertyValues(mlfb, "GsdVersionRevisionProfinet").Any();
                        }

                        break;
                    }
                case "IntegrationOverStep7V5xNativeOrHsp":
                    {
                        // Passes when at least one value lacks "GSD" once upper-cased: ["GSD
                        // file"] fails, ["HSP", "GSD"] passes, and no values at all fails.
                        return
                            productService.GetArticlePropertyValues(mlfb, "IntegrationToStep7")
                                .Any(integr => !integr.AsString(null, false).ToUpper().Contains("GSD"));
                    }
                case "IntegrationOverTiaPortalNativeOrHsp":
                    {
                        return
                            productService.GetArticlePropertyValues(mlfb, "IntegrationToStep7TiaPortal")
                                .Any(integr => !integr.AsString(null, false).ToUpper().Contains("GSD"));
                    }
            }

            // Selections not handled above are not restricted.
            return true;
        }

        #endregion
    }
}
