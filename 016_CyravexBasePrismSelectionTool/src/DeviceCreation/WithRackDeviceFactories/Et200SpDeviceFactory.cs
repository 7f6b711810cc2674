/*
 * Builds ET200_SP devices on the safe-kinematics rack factory, with handling for infeed base
 * units, S7_1500 modules, extension racks and device properties. When several copies of an article
 * are added with an infeed base unit among the accessories, later copies can get the mapped
 * no-infeed base unit instead, so only the first keeps the infeed. Single-article placement sends
 * ET200AL and intelligent link modules to the extension rack, and adding a BA send module creates
 * the ET200AL rack and slots. Temperature limits and installation position are offered as fixed
 * choice lists and stored on the device as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Plugin.DeviceCreation.Controller.Et200Sp;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories
{
    internal class Et200SpDeviceFactory
        : SafeKinematicsWithRackDeviceFactory
    {
        public Et200SpDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType => "ET200_SP";

        public override IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, int count)
        {
            // The accessories are materialised once because the list is scanned, passed on and
            // re-mapped below.
            var accessoriesList = accessoryMlfbs.ToList();

            // Without any infeed base unit, the base class handles all copies unchanged.
            if (!accessoriesList.Any(IsInfeedAccessory))
            {
                return base.AddArticleWithAccessoriesMultiple(mlfb, accessoriesList, count);
            }

            var articles = new List<Article>(count);

            var article = AddArticleWithAccessories(mlfb, accessoriesList);
            articles.Add(article);

            // The infeed is swapped out only if the first copy ended up in a slot of a rack. If it
            // stayed unplugged, later copies keep the original accessories.
            if (IsPlugged(article))
            {
                accessoriesList = accessoriesList.Select(ReplaceInfeedWithNoInfeedAccessory).ToList();
            }

            // This adds count - 1 further copies. With count 0 or 1 the loop does not run, but the
            // first copy above is still attempted.
            for (var i = 0; i < count - 1; i++)
            {
                articles.Add(AddArticleWithAccessories(mlfb, accessoriesList));
            }


            // A failed add that returns null still uses up one of the count iterations and is
            // dropped here, so fewer than count articles can come back.
            return articles.Where(a => a != null).ToList();
        }

        private bool IsPlugged(Article article)
        {
            // An article counts as plugged when it has an incoming slot whose rack can be
            // resolved. Either step yielding null means unplugged.
            return null != article.GetSlotIncoming(SolutionGraph)?.GetRack(SolutionGraph);
        }

        public override IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot, int count)
        {
            var accessoriesList = accessoryMlfbs.ToList();

            if (!accessoriesList.Any(IsInfeedAccessory))
            {
                return base.AddArticleWithAccessoriesMultiple(mlfb, accessoriesList, slot, count);
            }

            // On this slot-targeted path a SafeKinematics accessory sets the device flag here. The
            // non-infeed path returns before this check.
            if (accessoriesList.Any(accessoryMlfb => ProductService.IsMemberOfArticleGroup(accessoryMlfb, "SafeKinematics")))
            {
                Device.SetProperty("SimaticSafeKinematics", true.ToString());
            }

            var articles = new List<Article>(count)
            {
                AddArticleWithAccessories(mlfb, accessoriesList, slot)
            };

            // Unlike the overload without a slot, the infeed is replaced for all later copies
            // unconditionally.
            accessoriesList = accessoriesList.Select(ReplaceInfeedWithNoInfeedAccessory).ToList();

            for (var i = 0; i < count - 1; i++)
            {
                // Each further copy goes into the slot NextFreeSlot returns for the previous slot
                // and this mlfb. When it returns null the loop stops early, so fewer than count
                // articles are returned.
                slot = NextFreeSlot(slot, mlfb);
                if (null == slot)
                {
                    break;
                }

                articles.Add(AddArticleWithAccessories(mlfb, accessoriesList, slot));
            }

            return articles.Where(a => a != null).ToList();
        }

        private string ReplaceInfeedWithNoInfeedAccessory(string accessoryMlfb)
        {
            if (!IsInfeedAccessory(accessoryMlfb))
            {
                return accessoryMlfb;
            }

            // Returns the no-infeed base unit that Mlfbs maps to this infeed accessory.
            return MapInfeedToNoInfeed(accessoryMlfb);

        }

        private static string MapInfeedToNoInfeed(string accessoryMlfb)
        {
            return Mlfbs.GetMappedBaseUnitMlfbByInfeed(accessoryMlfb);
        }

        private bool IsInfeedAccessory(string a)
        {
            return Et200SpHelper.IsBaseUnitWithInfeed(ProductService, a);
        }

        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            FactoryHasDevice();

            var article = CreateArticle(mlfb, DeviceType);
            // The new article takes over the device's order flag.
            article.IsOrder = Device.IsOrder;

            // S7_1500 modules are added straight to the device instead of into a slot and get
            // their network interfaces. No slot lookup, extra slots or ET200AL handling follow for
            // them.
            if (article is Module module && ProductService.IsMemberOfDeviceType(mlfb, "S7_1500"))
            {
                Device.Add(module, SolutionGraph);
                AddNetworkInterfaces(module);

                return article;
            }

            Slot selectedSlot = null;
            // The slot is looked up by name on the given rack. A null rack or an empty name leaves
            // it null, and that null is passed on to AddArticleInSlotOrDevice.
            if (null != rack && !string.IsNullOrEmpty(slotName))
            {
                selectedSlot = rack.GetSlots(SolutionGraph, false).FirstOrDefault(r => r.Name == slotName);
            }

            var isEt200AlModule = Et200SpHelper.IsEt200AlModule(ProductService, mlfb);
            var isIntelligentLinkModule = IsIntelligentLinkModule(mlfb);

            // ET200AL and intelligent link modules look up the slot name on the extension rack
            // instead. If there is no extension rack or the name is empty, the slot found on the
            // given rack is kept.
            if (isEt200AlModule || isIntelligentLinkModule)
            {
                selectedSlot = GetSlotOnExtensionRack(slotName, selectedSlot);
            }

            AddArticleInSlotOrDevice(selectedSlot, article, Device);

            AddSlots(Device, article);

            // A BA send module is placed first, and after that the ET200AL rack and slots are
            // created through Et200SpHelper.
            if (Et200SpHelper.IsBaSendModule(ProductService, mlfb))
            {
                CreateEt200AlRackAndSlots();
            }

            AddNetworkInterfaces(article);

            return article;
        }

        private bool IsIntelligentLinkModule(string mlfb)
        {
            // An empty mlfb is rejected with ArgumentNullException, the same as a null one.
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return ProductService.IsMemberOfArticleGroup(mlfb, "IntelligentLinkModule");
        }

        protected override void AddRackWithSlotsInternal(Device device)
        {
            Et200SpHelper.CreateRackAndSlots(device, SolutionGraph);
        }

        /// <summary>
        /// Bus adapters, accessories and any article that serves as another article's 10-pack
        /// optimisation mlfb cannot be added on their own. Everything else goes to the base check.
        /// </summary>
        public override bool CanAddArticle(string articleMlfb)
        {
            if (ProductService.IsMemberOfArticleGroup(articleMlfb, "BusAdapter"))
            {
                return false;
            }

            if (ProductService.IsMemberOfArticleGroup(articleMlfb, "Accessory"))
            {
                return false;
            }

            if (Is10Pack(articleMlfb))
            {
                return false;
            }

            return base.CanAddArticle(articleMlfb);
        }

        protected override bool CanPlugInto(Device device, Slot slot, Module module)
        {
            // Ex modules are refused outright, before any slot check.
            if (Et200SpHelper.IsExModule(ProductService, module.Mlfb) || slot.HasModule(SolutionGraph))
            {
                return false;
            }

            if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_SP", SolutionGraph))
            {
                return false;
            }

            // Here the empty-neighbour rule starts at position 2, and it only refuses interface
            // modules and CPUs. Other modules still go through the catalog filter, unlike in the
            // ET200_PRO and ET200_S factories.
            if (slot.SlotPositionInRack > 1)
            {
                var previousSlot = SolutionGraph.GetParent<Rack>(slot).GetSlots(SolutionGraph, false).FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);

                if (null != previousSlot && !previousSlot.HasModule(SolutionGraph))
                {
                    if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") || ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                    {
                        return false;
                    }
                }
            }

            return new CatalogFilterWrapper(ProductService, SolutionGraph, device).CanPlugInto(slot, module);
        }

        private void CreateEt200AlRackAndSlots()
        {
            Et200SpHelper.CreateEt200AlRackAndSlots(SolutionGraph, Device);
        }

        private Slot GetSlotOnExtensionRack(string slotName, Slot selectedSlot)
        {
            // Takes the first unplugged rack of type Extension. Its slot with the given name
            // replaces the passed-in slot only if both the rack and the name exist, and a name
            // that the rack lacks yields null.
            var extensionRack = Device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault(rackItem => rackItem.RackType == "Extension");

            if (null != extensionRack && !string.IsNullOrEmpty(slotName))
            {
                selectedSlot = extensionRack.GetSlots(SolutionGraph, false).FirstOrDefault(r => r.Name == slotName);
            }

            return selectedSlot;
        }

        private bool Is10Pack(string mlfb)
        {
            // Returns true when any catalog article of this device type names this mlfb as its
            // 10PackOptimizationMlfb. The whole article list is scanned on each call.
            return ProductService.GetArticlesForDeviceType(DeviceType, true).Any(a => ProductService.GetArticlePropertyValue(a, "10PackOptimizationMlfb") == mlfb.As(Unit.String));
        }

        public override IPropertyInfo GetProperty(string propertyInfoId)
        {
            // An unknown id returns null rather than throwing, while SetProperty throws for
            // unsupported property types.
            return propertyInfoId switch
            {
                "TemperatureMin" => GetTemperatureMinPropertyInfo(propertyInfoId),
                "TemperatureMax" => GetTemperatureMaxPropertyInfo(propertyInfoId),
                "InstallationPosition" => GetInstallationPositionPropertyInfo(propertyInfoId),
                _ => null
            };
        }

        public override void SetProperty(IPropertyInfo propertyInfo)
        {
            if (propertyInfo is TemperatureMinPropertyInfo || propertyInfo is TemperatureMaxPropertyInfo 
                                                            || propertyInfo is InstallationPositionPropertyInfo)
            {
                // The value is stored on the device under the property's id as a string, and the
                // getters below read it back from there.
                Device.SetProperty(propertyInfo.GetId(), propertyInfo.Value.AsString());

                return;
            }
            throw new ArgumentException("Invalid PropertyInfo.");
        }

        private IPropertyInfo GetInstallationPositionPropertyInfo(string propertyInfoId)
        {
            // The value defaults to vertical when the device has none stored. A stored value that
            // matches no choice's AsString() gives a null current value.
            if (!Device.TryGetValue(propertyInfoId, out var value))
            {
                value = "vertical";
            }

            var choices = new List<ValueWithUnit>
            {
                ValueWithUnit.Create("vertical", Unit.String),
                ValueWithUnit.Create("horizontal", Unit.String)
            };

            return new InstallationPositionPropertyInfo(choices.FirstOrDefault(v => v.AsString() == value.ToString()), choices);
        }

        private IPropertyInfo GetTemperatureMaxPropertyInfo(string propertyInfoId)
        {
            if (!Device.TryGetValue(propertyInfoId, out var value))
            {
                // The value defaults to 40 when unset. The choices run from 40 to 70 degrees, and
                // a stored string matching none of them gives a null current value.
                value = "40";
            }

            var choices = new List<ValueWithUnit>
            {
                ValueWithUnit.Create("40", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("45", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("50", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("55", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("60", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("70", Unit.DegreeCentiGrade)
            };

            return new TemperatureMaxPropertyInfo(choices.FirstOrDefault(v => v.AsString() == value.ToString()), choices);
        }

        private IPropertyInfo GetTemperatureMinPropertyInfo(string propertyInfoId)
        {
            if (!Device.TryGetValue(propertyInfoId, out var value))
            {
                // The value defaults to 0 when unset. The choices run from 0 down to -40 degrees,
                // and the stored string is compared with each choice's AsString() to find the
                // current value.
                value = "0";
            }

            var choices = new List<ValueWithUnit>
            {
                ValueWithUnit.Create("0", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("-10", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("-15", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("-20", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("-25", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("-30", Unit.DegreeCentiGrade),
                ValueWithUnit.Create("-40", Unit.DegreeCentiGrade)
            };

            return new TemperatureMinPropertyInfo(choices.FirstOrDefault(v => v.AsString() == value.ToString()), choices);
        }
    }
}
