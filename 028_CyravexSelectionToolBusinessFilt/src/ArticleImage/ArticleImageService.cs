/*
 * Works out which image customization properties to show for a module plugged into a slot, as
 * string triples from the product service. The entry point validates its arguments, finds the
 * plugged module and branches on the device type: three device families have their own rules, and
 * every other type uses the module's own properties. The family rules decide by article group
 * whether properties come from the module, from one of its accessories, or from both, and some
 * rules add fixed names. Null is returned when nothing is plugged or a needed accessory is
 * missing, so callers must handle null.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Cyravex.SelectionTool.Business.Filters.ArticleImage
{
    public class ArticleImageService : IArticleImageService
    {
        /// <summary>
        /// Returns null rather than an empty sequence when the slot has nothing plugged. The
        /// helpers repeat that lookup themselves.
        /// </summary>
        public IEnumerable<Tuple<string, string, string>> GetPotentialDistributionOnSlot(Slot slot, Device device,
                                                                                        ISolutionGraph solutionGraph, IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(slot);
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(productService);

            var pluggedModule = slot.PluggedModule(solutionGraph);
            if (null == pluggedModule)
                return null;

            switch (device.DeviceTypeId)
            {
                case "ET200_PRO":
                    {
                        return GetPotentialDistributionOnSlotEt200Pro(slot, solutionGraph, productService);
                    }

                case "ET200_SP":
                    {
                        return GetPotentialDistributionOnSlotEt200Sp(slot, solutionGraph, productService);
                    }

                case "ET200_S":
                    {
                        return GetPotentialDistributionOnSlotEt200S(slot, solutionGraph, productService);
                    }

                default:
                    {
                        // Device types without a case, including a null DeviceTypeId, use the
                        // plugged module's properties directly.
                        return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
                    }
            }
        }

        private IEnumerable<Tuple<string, string, string>> GetPotentialDistributionOnSlotEt200S(Slot slot, ISolutionGraph solutionGraph,
                                                                                                IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(slot);
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(productService);

            var pluggedModule = slot.PluggedModule(solutionGraph);
            if (null == pluggedModule)
                return null;

            // Group names are fetched once into a list, so the checks below don't call the service
            // again.
            var articleGroups = productService.GetArticleGroupNames(pluggedModule.Mlfb).ToList();

            // Interface, distance and DP master modules all show their own properties. Only other
            // modules look for a terminal module.
            if (articleGroups.Contains("Interfacemodule"))
            {
                return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
            }

            if (articleGroups.Contains("DistanceModule"))
            {
                return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
            }

            if (articleGroups.Contains("DpMasterInterface"))
            {
                return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
            }

            // The first Terminalmodule accessory is used, in the order GetAccessories yields them.
            // Without one, the result is null.
            var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
            if (null != accessory)
                return productService.GetArticleImageCustomizeProperties(accessory.Mlfb);

            return null;
        }

        private IEnumerable<Tuple<string, string, string>> GetPotentialDistributionOnSlotEt200Sp(Slot slot, ISolutionGraph solutionGraph,
                                                                                                  IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(slot);
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(productService);

            var pluggedModule = slot.PluggedModule(solutionGraph);
            if (null == pluggedModule)
                return null;

            // Looks for the first accessory in the BaseUnit group, which may be null.
            var terminalmoduleAccessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit"));

            var isChargingModule = productService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "TechnologyModuleCharging");
            var isPotModule = productService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "PotModule");

            // Charging and pot modules with a base unit show both sets. Union keeps the module's
            // triples first, adds the base unit's, and drops repeats because tuples compare by
            // value. Example: if the module gives (a,b,c) and the base unit gives (a,b,c) and
            // (d,e,f), the result is those two triples.
            if (null != terminalmoduleAccessory && (isChargingModule || isPotModule))
            {
                var properties = productService.GetArticleImageCustomizeProperties(terminalmoduleAccessory.Mlfb);
                return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb)
                                     .Union(properties);
            }

            // Otherwise the base unit alone decides the image if there is one, and the module
            // itself decides it if not.
            return productService.GetArticleImageCustomizeProperties(null != terminalmoduleAccessory
                                                                         ? terminalmoduleAccessory.Mlfb
                                                                         : pluggedModule.Mlfb);
        }

        private IEnumerable<Tuple<string, string, string>> GetPotentialDistributionOnSlotEt200Pro(Slot slot, ISolutionGraph solutionGraph,
                                                                                                   IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(slot);
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(productService);

            var pluggedModule = slot.PluggedModule(solutionGraph);
            if (null == pluggedModule)
                return null;

            // This article number is checked before any group, so it always uses its own
            // properties whatever groups it belongs to.
            if ("6ES7143-4BF00-0AA0" == pluggedModule.Mlfb)
            {
                return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
            }
            // The group checks run in a fixed order and the first match returns. A module in
            // several groups follows the earliest one listed, so reordering the checks changes
            // results.
            var articleGroups = productService.GetArticleGroupNames(pluggedModule.Mlfb).ToList();
            if (articleGroups.Contains("ValveTerminal"))
            {
                return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
            }

            if (articleGroups.Contains("DisconnectionModule"))
            {
                // Disconnection modules take their properties from the first supply or bridge plug
                // accessory, never from the module itself. If there is no such plug, the result is
                // null.
                var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault
                                (accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "SupplyPlug") ||
                                              productService.IsMemberOfArticleGroup(accessory.Mlfb, "BridgePlug"));

                if (null != accessory)
                    return productService.GetArticleImageCustomizeProperties(accessory.Mlfb);

                return null;
            }

            if (articleGroups.Contains("Module400V"))
            {
                var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault
                                (accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "SupplyPlug") ||
                                              productService.IsMemberOfArticleGroup(accessory.Mlfb, "BridgePlug"));

                // ToList gives a new list, so the extra triple can be appended to it.
                if (null != accessory)
                {
                    //wir fügen hier die Properties der Powerclips hinzu, die in keinem der Terminalmodule enthalten sind
                    var imageProps = productService.GetArticleImageCustomizeProperties(accessory.Mlfb).ToList();
                    imageProps.Add(new Tuple<string, string, string>(null, "Top_PowerClips_Block", null));
                    return imageProps;
                }

                return null;
            }

            // Powermodule, Fswitch and Interfacemodule members all take the first Terminalmodule
            // accessory, or null if there is none.
            if (articleGroups.Contains("Powermodule"))
            {
                var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
                if (null != accessory)
                    return productService.GetArticleImageCustomizeProperties(accessory.Mlfb);

                return null;
            }

            if (articleGroups.Contains("Fswitch"))
            {
                var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
                if (null != accessory)
                    return productService.GetArticleImageCustomizeProperties(accessory.Mlfb);

                return null;
            }

            if (articleGroups.Contains("Interfacemodule"))
            {
                var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
                if (null != accessory)
                    return productService.GetArticleImageCustomizeProperties(accessory.Mlfb);

                return null;
            }

            // Reached only by modules in none of the earlier groups.
            if (articleGroups.Contains("ElectronicModule"))
            {
                var accessory = pluggedModule.GetAccessories(solutionGraph).FirstOrDefault(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
                if (null != accessory)
                {
                    var technologyModuleProperties = productService.GetArticleImageCustomizeProperties(accessory.Mlfb).ToList();

                    // A DigitalOutput or IoLink member adds PD_Power_Connection_1, and any other
                    // electronic module adds PD_Power_Connection_0. Exactly one of the two names
                    // is appended after the terminal module's triples.
                    if (articleGroups.Contains("DigitalOutput") ||
                        articleGroups.Contains("IoLink"))
                    {
                        technologyModuleProperties.Add(new Tuple<string, string, string>(null, "PD_Power_Connection_1", null));
                    }
                    else
                    {
                        technologyModuleProperties.Add(new Tuple<string, string, string>(null, "PD_Power_Connection_0", null));
                    }

                    return technologyModuleProperties;
                }

                return null;
            }
            // Modules in none of the listed groups fall back to their own properties.
            return productService.GetArticleImageCustomizeProperties(pluggedModule.Mlfb);
        }
    }
}
