/*
 * Migrates a device into a new ET200 device and plugs the migrated articles into its rack.
 * MigrateDevice creates the target device, its rack and slots. It groups the source device's
 * non-rack articles by Mlfb, maps each group through ArticleMigrationHelper and passes the results
 * to DeviceMigrationHelper.AddAccessoriesAndPlugModule, which calls back into PlugArticleEt200.
 * PlugArticleEt200 puts an interface module into the IM slot. Other articles are placed only once
 * an IM is plugged in the device and its module limit is not reached: standard power modules go to
 * slot "100", power supplies to slot "0", and the rest to the first empty slot after the IM. An IM
 * must therefore be plugged before the other modules, or they come back unplugged.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Mp;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public abstract class Et200MigrationHelper
    {
        /// <summary>
        /// Slot names matched against Slot.Name when looking up the power module, power supply and
        /// interface module slots.
        /// </summary>
        private const string Et200MpPowerModuleSlotName = "100";
        private const string Et200MpPowerSupplySlotName = "0";
        private const string Et200MpInterfaceModuleSlotName = "1";

        /// <summary>
        /// Returns true when the rack is full, after logging and adding a warning to the article.
        /// The count covers every slot of newRack that holds any article, including the IM's own
        /// slot if it sits in this rack. Example: a limit of 32 with 32 occupied slots gives 32
        /// &lt; 32 false, so the method returns true.
        /// </summary>
        private static bool CheckMaxImModuleCount(IProductService productService, ISolutionGraph migratedSolutionGraph,
            Rack newRack,
            Article newArticle, Module interfaceModule, InfoManager infoManager)
        {
            var pluggedModulesCount =
                ValueWithUnit.Create(migratedSolutionGraph.GetSlots(newRack).Count(
                    slot => slot.GetArticlesAll(migratedSolutionGraph).Any()), Unit.Number);

            var imModuleCount = GetImModuleCount(productService, interfaceModule);

            if (pluggedModulesCount < imModuleCount)
            {
                return false;
            }

            GLog.Info(new object(), $"Max. number of slots ({imModuleCount}) exceeded for this IM ({interfaceModule.Mlfb})");

            infoManager.AddWarning(newArticle, "Migration.NoMoreFreeSlotsForThisIM");
            return true;
        }

        /// <summary>
        /// "ET200_MP" builds its rack through the MP helper; every other type uses the SP helper.
        /// </summary>
        public static Rack CreateRackAndSlots(string deviceType, IProductService productService,
            ISolutionGraph migratedSolutionGraph, Device newDevice)
        {
            Rack rack;

            if (deviceType == "ET200_MP")
            {
                rack = Cyravex.Business.SelectionTool.Specific.IoSystems.Mp.Helper.CreateRackEt200Mp(newDevice, migratedSolutionGraph);
            }
            else
            {
                rack = Et200SpHelper.CreateRackAndSlots(newDevice, migratedSolutionGraph);
            }

            // Adds "Auto" only when the rack helper has not already set a RackLength.
            if (!rack.ContainsKey("RackLength"))
            {
                rack.AddProperty("RackLength", "Auto");
            }

            return rack;
        }

        /// <summary>
        /// Checks run in order, so an article in both the power module and power supply groups gets
        /// the power module slot. Unlike the generic path, the two power paths throw
        /// MigrationException instead of returning null.
        /// </summary>
        public static Slot GetFreeSlotForArticle(IProductService productService,
            ISolutionGraph migratedSolutionGraph, Slot interfaceModuleSlot, Rack newRack, Article newArticle)
        {
            if (IsStandardPowerModule(productService, newArticle))
            {
                return GetPowerModuleSlot(migratedSolutionGraph, newRack);
            }

            if (productService.IsMemberOfArticleGroup(newArticle.Mlfb, "PowerSupply"))
            {
                return GetPowerSupplySlot(migratedSolutionGraph, newRack);
            }

            return GetGenericModuleSlot(migratedSolutionGraph, interfaceModuleSlot);
        }

        /// <summary>
        /// Walks the successor chain starting after the IM slot and returns the first slot without
        /// a module, or null when the chain ends. Example: IM in slot 1, slots 2 and 3 occupied,
        /// slot 4 empty gives slot 4.
        /// </summary>
        private static Slot GetGenericModuleSlot(ISolutionGraph migratedSolutionGraph, Slot interfaceModuleSlot)
        {
            var slot = interfaceModuleSlot.GetSuccessorSlot(migratedSolutionGraph);
            while (null != slot)
            {
                if (!slot.HasModule(migratedSolutionGraph))
                {
                    break;
                }

                slot = slot.GetSuccessorSlot(migratedSolutionGraph);
            }

            return slot;
        }

        /// <summary>
        /// Falls back from MaxModuleCount to MaxModuleCountPerRack. If both are null the
        /// MigrationException propagates out of PlugArticleEt200.
        /// </summary>
        private static ValueWithUnit GetImModuleCount(IProductService productService, Module interfaceModule)
        {
            var count = productService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxModuleCount");
            if (count.IsNull)
            {
                count = productService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxModuleCountPerRack");
            }

            if (count.IsNull)
            {
                throw new MigrationException("Max. module count is null or empty");
            }

            return count;
        }

        /// <summary>
        /// Null when the IM has no incoming slot, which makes PlugArticleEt200 return null.
        /// </summary>
        private static Slot GetImSlotPosition(ISolutionGraph migratedSolutionGraph, Module interfaceModule)
        {
            return interfaceModule.GetSlotsIncoming(migratedSolutionGraph).FirstOrDefault();
        }

        /// <summary>
        /// Scans the device's racks in order and returns the first slot without a plugged module,
        /// or null if every slot is taken. FirstElectronicModuleSlotPosition is looked up with the
        /// device type id as the key. When it is set, lower positions are skipped; for example, a
        /// value of 2 ignores slots 0 and 1.
        /// </summary>
        public static Slot GetNextFreeModuleSlot(ISolutionGraph solutionGraph, IProductService productService,
            Device targetDevice)
        {
            var racks = targetDevice.GetArticlesUnplugged<Rack>(solutionGraph);

            var firstSlotPosition = productService.GetArticlePropertyValue(targetDevice.DeviceTypeId,
                "FirstElectronicModuleSlotPosition");

            IEnumerable<Slot> slots;

            if (firstSlotPosition.IsNull)
            {
                slots = racks.SelectMany(rack => rack.GetSlots(solutionGraph));
            }
            else
            {
                slots = racks.SelectMany(rack =>
                    (from Slot slot in rack.GetSlots(solutionGraph)
                        where slot.SlotPositionInRack >= firstSlotPosition.AsInt()
                        select slot));
            }

            foreach (var slot in slots)
            {
                // no module plugged in here? return
                var module = slot.PluggedModule(solutionGraph);
                if (null == module)
                {
                    return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Throws when slot "100" is missing or already has a module, so a second standard power
        /// module aborts with an exception.
        /// </summary>
        private static Slot GetPowerModuleSlot(ISolutionGraph migratedSolutionGraph, Rack newRack)
        {
            var slot = newRack.GetSlots(migratedSolutionGraph)
                .FirstOrDefault(slot => slot.Name == Et200MpPowerModuleSlotName);

            if (null == slot
                || slot.HasModule(migratedSolutionGraph))
            {
                throw new MigrationException("PowerModule slot cannot be used");
            }

            return slot;
        }

        private static Slot GetPowerSupplySlot(ISolutionGraph migratedSolutionGraph,
            Rack newRack)
        {
            var slot = newRack.GetSlots(migratedSolutionGraph)
                .FirstOrDefault(slot => slot.Name == Et200MpPowerSupplySlotName);

            if (null == slot || slot.HasModule(migratedSolutionGraph))
            {
                throw new MigrationException("PowerSupply slot cannot be used");
            }

            return slot;
        }

        /// <summary>
        /// True only for "Powermodule" group members that are not also in "PowermodulePmeFpm".
        /// </summary>
        public static bool IsStandardPowerModule(IProductService productService, IArticle article)
        {
            var isPowerModule = productService.IsMemberOfArticleGroup(article.Mlfb, "Powermodule");
            var isPmeFpFmodule = productService.IsMemberOfArticleGroup(article.Mlfb, "PowermodulePmeFpm");

            return isPowerModule && !isPmeFpFmodule;
        }

        public static void MigrateDevice(string deviceType, string newDeviceName, IProductService productService,
            InfoManager infoManager, Device sourceDevice, ISolutionGraph sourceSolutionGraph,
            ISolutionGraph migratedSolutionGraph, Project targetProject,
            Dictionary<string, MigrationTargetInfo> migrationMappings, System.Globalization.CultureInfo cultureInfo)
        {
            // The device is added to the project before the rack is created for it.
            var targetDevice = SolutionFactory.CreateDevice(newDeviceName, deviceType);
            ProjectHelper.AddDevice(migratedSolutionGraph, targetProject, targetDevice);

            // Marks the device currently being migrated for the InfoManager; it is reset to null
            // after all groups are processed.
            infoManager.CurrentMigrationTarget = targetDevice;
            infoManager.AddLogging(targetDevice, sourceDevice);

            DeviceMigrationHelper.CopyFailsafePropertyToTarget(sourceDevice, targetDevice);

            var rack = CreateRackAndSlots(deviceType, productService, migratedSolutionGraph, targetDevice);

            // Identical articles are grouped by Mlfb and migrated together. Racks are excluded
            // because the target rack is created separately above.
            foreach (var sourceArticleGrouping in sourceSolutionGraph.GetArticles(sourceDevice)
                         .Where(article => article is not Rack).GroupBy(article => article.Mlfb))
            {
                // The first article stands in for the whole group in the parent check, the
                // logging, the accessory lookup and the warnings.
                var sourceArticle = sourceArticleGrouping.First();

                var parentSourceArticle = sourceSolutionGraph.GetParent<Module>(sourceArticle);

                // Groups whose first article has a Module parent are skipped, so only top-level
                // articles drive the migration here.
                if (null != parentSourceArticle)
                {
                    continue;
                }

                GLog.Info(new object(),
                    $"Migrating article(s): {sourceArticle.Name} - {sourceArticle.Mlfb} ({sourceArticleGrouping.Count()}x)");

                var newArticles = ArticleMigrationHelper.MigrateArticles(productService, migratedSolutionGraph,
                    migrationMappings,
                    sourceArticleGrouping.ToList(), targetDevice, infoManager).ToList();

                // An empty mapping result produces a warning; CPUs get a dedicated message.
                if (newArticles.Any())
                {
                    DeviceMigrationHelper.AddAccessoriesAndPlugModule(productService,
                        infoManager, sourceSolutionGraph,
                        migratedSolutionGraph, sourceArticle, newArticles, rack,
                        targetDevice, cultureInfo, migrationMappings);
                }
                else
                {
                    if (productService.IsMemberOfArticleGroup(sourceArticle.Mlfb, "Cpu"))
                    {
                        infoManager.AddWarning(targetDevice, "Migration.NotMigratedNoCPUAvailable", sourceArticle);
                    }
                    else
                    {
                        infoManager.AddWarning(targetDevice, "Migration.NotMigratedNoMapping", sourceArticle);
                    }
                }
            }

            infoManager.CurrentMigrationTarget = null;
        }

        /// <summary>
        /// Returns the slot used, or null when the article could not be placed; the caller then
        /// warns and skips accessories.
        /// </summary>
        public static Slot PlugArticleEt200(IProductService productService ,ISolutionGraph migratedSolutionGraph, Rack newRack,
            Article newArticle, Device newDevice, InfoManager infoManager)
        {
            if (productService.IsMemberOfArticleGroup(newArticle.Mlfb, "Interfacemodule"))
            {
                return PlugInterfaceModule(migratedSolutionGraph, newArticle, newDevice, newRack, infoManager, productService);
            }

            // Uses the first interface module found in the device's racks. Without one, no other
            // module can be placed.
            var imModule = SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroup(newDevice, "Interfacemodule", migratedSolutionGraph, productService)
                .FirstOrDefault();

            if (null == imModule)
            {
                return null;
            }

            var imSlotPosition = GetImSlotPosition(migratedSolutionGraph, imModule);

            if (null == imSlotPosition)
            {
                return null;
            }

            // True means the IM's module limit is already reached.
            if (CheckMaxImModuleCount(productService, migratedSolutionGraph, newRack, newArticle, imModule, infoManager))
            {
                return null;
            }

            var slot = GetFreeSlotForArticle(productService, migratedSolutionGraph, imSlotPosition, newRack, newArticle);
            if (null == slot)
            {
                return null;
            }

            // Removes any existing node for the article before slot.Add inserts it under the slot.
            if (migratedSolutionGraph.Exists(newArticle))
            {
                migratedSolutionGraph.Remove(newArticle);
            }

            slot.Add(newArticle, migratedSolutionGraph);

            // Network interfaces and ports are set only after the article is in its slot.
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newArticle, migratedSolutionGraph, productService);

            GLog.Info(new object(), $"  ---> module {newArticle.Mlfb} plugged into slot #{slot.SlotPositionInRack}");

            return slot;
        }

        /// <summary>
        /// ET200_SP takes the second slot in GetSlots order, so a rack with fewer than two slots
        /// makes the list indexer throw. Other types need a slot named "1" and get null without
        /// one. An occupied IM slot yields a warning and null.
        /// </summary>
        private static Slot PlugInterfaceModule(ISolutionGraph migratedSolutionGraph, Article newArticle, Device newDevice, Rack newRack, InfoManager infoManager, IProductService productService)
        {
            Slot interfaceModuleSlot;

            if (newDevice.DeviceTypeId == "ET200_SP")
            {
                interfaceModuleSlot = migratedSolutionGraph.GetSlots(newRack).ToList()[1];
            }
            else
            {
                interfaceModuleSlot = newRack.GetSlots(migratedSolutionGraph)
                    .FirstOrDefault(slot => slot.Name == "1");

                if (null == interfaceModuleSlot)
                {
                    return null;
                }
            }

            if (interfaceModuleSlot.HasModule(migratedSolutionGraph))
            {
                GLog.Warning("IM Slot already has a module plugged?", new object());
                infoManager.AddWarning(newArticle, "Migration.SlotAlreadyHasAnotherIM");
                return null;
            }

            if (migratedSolutionGraph.Exists(newArticle))
            {
                migratedSolutionGraph.Remove(newArticle);
            }

            // The interface module is always marked as an order item before it is plugged.
            if (!newArticle.IsOrder)
            {
                newArticle.IsOrder = true;
            }

            interfaceModuleSlot.Add(newArticle, migratedSolutionGraph);

            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newArticle, migratedSolutionGraph, productService);

            GLog.Info(new object(),
                $"  ---> IM {newArticle.Mlfb} plugged into slot #{interfaceModuleSlot.SlotPositionInRack}");

            return interfaceModuleSlot;
        }

        protected Et200MigrationHelper()
        {
        }
    }
