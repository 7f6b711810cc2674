/*
 * Keeps the article list of one infeed device, held by an IDeviceWrapper, in step with requested
 * settings: main module, extension modules, terminal blocks, contactor bases, broad extension
 * connectors and cable connectors. Reads always go back to the wrapper's current articles and sort
 * them by ProductService article-group membership, so the wrapper is the only shared state.
 * Catalog candidates are drawn from members of the "InfeedSystem3RV29" group, and slot counts from
 * each article's "SlotCount" property. SetExtensionModules measures against SlotCount, which
 * includes the main module, so setting the main module first keeps ExtraneousSlots accurate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model
{
    internal class InfeedSystem : IInfeedSystem
    {
        public IProductService ProductService { get; }

        public InfeedSystem(IDeviceWrapper deviceWrapper, IProductService productService)
        {
            _deviceWrapper = deviceWrapper;
            ProductService = productService;
        }

        /// <summary>
        /// Takes only the ProductService from the source system; the articles come from the new
        /// wrapper.
        /// </summary>
        public InfeedSystem(IInfeedSystem fromInfeedSystem, IDeviceWrapper deviceWrapper)
        {
            ProductService = fromInfeedSystem.ProductService;
            _deviceWrapper = deviceWrapper;
        }

        public string Id => _deviceWrapper.Id;

        private IEnumerable<Article> Articles => _deviceWrapper.Articles;
        /// <summary>
        /// The first article in the "InfeedSystemMain" group, or null when there is none.
        /// </summary>
        public Article? MainModule
        {
            get => Articles.FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "InfeedSystemMain"));
            // Swaps the main module: removes the current one, then adds the new one, so a null
            // value only removes.
            private set
            {
                var current = MainModule;
                if (current != null)
                {
                    _deviceWrapper.Remove(current);
                }

                if (value != null)
                {
                    _deviceWrapper.Add(value);
                }
            }
        }

        public int MainModuleSlotCount
        {
            get
            {
                // Without a main module this falls back to the first catalog main module, so a
                // slot count is available before one is chosen; 0 only when the catalog has none.
                var mlfb = MainModule?.Mlfb ?? ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "InfeedSystemMain" }).FirstOrDefault();
                if (mlfb == null)
                {
                    return 0;
                }
                return SlotCountProperty(mlfb).AsInt();
            }
        }

        public void SetMainModule(string forInfeedSide)
        {
            // Nothing changes when the requested side already matches, which keeps the existing
            // module and its order settings.
            if (InfeedSide.AsString().Equals(forInfeedSide))
            {
                return;
            }

            // A side other than "Left" or "Right" leaves this empty, and the method returns
            // without touching the device.
            string? mlfb = string.Empty;
            switch (forInfeedSide)
            {
                case "Left":
                    // Picks the first catalog main module whose "InfeedSide" property equals the
                    // requested side.
                    mlfb = ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "InfeedSystemMain" })
                         .FirstOrDefault(mlfb => ProductService.GetArticlePropertyValue(mlfb, "InfeedSide").AsString().Equals("Left"));
                    break;

                case "Right":
                    mlfb = ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "InfeedSystemMain" })
                        .FirstOrDefault(mlfb => ProductService.GetArticlePropertyValue(mlfb, "InfeedSide").AsString().Equals("Right"));
                    break;
            }

            if (string.IsNullOrEmpty(mlfb))
            {
                return;
            }

            var newMainModule = new Module(mlfb)
            {
                IsOrder = true
            };

            // Goes through the MainModule setter, which removes the old main module before adding
            // this one.
            MainModule = newMainModule;
        }

        public IEnumerable<Article> ExtensionModules => Articles.Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "InfeedSystemExtension"));

        /// <summary>
        /// Slot count of the preferred extension, which is the catalog extension with the largest
        /// "SlotCount"; 0 when the catalog has none.
        /// </summary>
        public int PreferredExtensionModuleSlotCount
        {
            get
            {
                var mlfb = PreferredExtensionModuleMlfb;
                if (mlfb == null)
                {
                    return 0;
                }
                return SlotCountProperty(mlfb).AsInt();
            }
        }

        public void SetExtensionModules(int forSlotCount)
        {
            // Example: requesting 10 slots with SlotCount 4 gives a difference of 6; with a 4-slot
            // preferred extension, two modules are added, SlotCount becomes 12 and ExtraneousSlots
            // becomes 2.
            var difference = forSlotCount - SlotCount;
            if (difference > 0)
            {
                AddExtensionModules(difference);
            }
            else if (difference < 0)
            {
                RemoveExtensionModules(Math.Abs(difference));
            }

            // Computed after the change because adding rounds up and removing takes only whole
            // modules, so SlotCount can end above the requested count. The result is negative when
            // modules were needed but the catalog offered no extension.
            ExtraneousSlots = SlotCount - forSlotCount;
        }

        /// <summary>
        /// A null string value when there is no main module.
        /// </summary>
        public ValueWithUnit InfeedSide
        {
            get
            {
                var mainModule = MainModule;

                if (mainModule != null)
                {
                    return ProductService.GetArticlePropertyValue(mainModule.Mlfb, "InfeedSide");
                }
                return ValueWithUnit.CreateNull(Unit.String);
            }
        }

        public bool HasSeparateConsumerTerminalBlock
        {
            get => Articles.Any(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "TerminalblockForCurrentOutput"));
            set
            {
                // Setting the current state again is a no-op, so true never adds a second terminal
                // block.
                if (HasSeparateConsumerTerminalBlock == value)
                {
                    return;
                }

                if (value)
                {
                    // Adds one block. Removal below takes away every block in the group.
                    AddSeparateConsumerTerminalBlock();
                    return;
                }

                RemoveSeparateConsumerTerminalBlock();
            }
        }

        private void AddSeparateConsumerTerminalBlock()
        {
            // When the catalog has no such block, nothing is added and the getter stays false.
            var connectorMlfb = ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "TerminalblockForCurrentOutput" }).FirstOrDefault();
            if (connectorMlfb == null)
            {
                return;
            }

            var terminalBlock = new Accessory(connectorMlfb)
            {
                IsOrder = true,
                ProposedOrderQuantity = 1
            };

            _deviceWrapper.Add(terminalBlock);
        }

        private void RemoveSeparateConsumerTerminalBlock()
        {
            var oldTerminalBlocks = Articles.Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "TerminalblockForCurrentOutput"));
            foreach (var ta in oldTerminalBlocks)
            {
                _deviceWrapper.Remove(ta);
            }
        }

        public IEnumerable<Article> ContactorBases =>
            Articles.Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ContactorBase"));

        /// <summary>
        /// Sums the order quantities over every broad-connector article, not the number of
        /// articles.
        /// </summary>
        public int ExtensionConnectorBroadCount => Articles.Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ExtensionConnectorBroad")).Sum(a => a.ProposedOrderQuantity);

        public void SetContactorBases(IEnumerable<ILoadFeeder> forLoadFeeders)
        {
            // Only S0 feeders that don't require a separate layout contribute; see
            // RequiredContactorBases.
            var requiredContactorBases = forLoadFeeders.Sum(RequiredContactorBases);
            // A total of zero removes every contactor base article.
            if (requiredContactorBases == 0)
            {
                foreach (var cb in ContactorBases)
                {
                    _deviceWrapper.Remove(cb);
                }
                return;
            }

            // Only the first existing base carries the quantity. A new one is the first catalog
            // contactor base whose "SizeOfContactor" is "S0".
            var contactorBase = ContactorBases.FirstOrDefault();
            if (contactorBase == null)
            {
                var connectorMlfb = ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "ContactorBase" })
                    .FirstOrDefault(mlfb => ProductService.GetArticlePropertyValue(mlfb, "SizeOfContactor")
                        .AsString().Equals("S0"));
                if (connectorMlfb == null)
                {
                    return;
                }

                var contactorBaseConfigurable = new Accessory(connectorMlfb)
                {
                    IsOrder = true,
                    ProposedOrderQuantity = requiredContactorBases
                };
                _deviceWrapper.Add(contactorBaseConfigurable);
            }
            else
            {
                contactorBase.ProposedOrderQuantity = requiredContactorBases;
            }
        }

        /// <summary>
        /// Example: S0 feeders with 1 and 2 contactors plus an S2 feeder give 1 + 2 + 0 = 3 bases.
        /// </summary>
        private static int RequiredContactorBases(ILoadFeeder lf)
        {
            if (!lf.Size.Equals("S0")
            || lf.RequiresSeparateLayout) // Only not prewired feeders with contactor size S0 (No DIN rail mounting spring) can be used with this mount
            {
                return 0;
            }
            return lf.ContactorCount;
        }

        public int SlotCount
        {
            get
            {
                // Extension slots are multiplied by order quantity; the main module's slots are
                // added once. Example: a 4-slot main module plus three 2-slot extensions gives 10.
                var totalSlotCount = ExtensionModules.Sum(m => ProductService.GetArticlePropertyValue(m.Mlfb, "SlotCount").AsInt() * m.ProposedOrderQuantity);
                var mainModule = MainModule;
                if (mainModule != null)
                {
                    totalSlotCount += ProductService.GetArticlePropertyValue(mainModule.Mlfb, "SlotCount").AsInt();
                }
                return totalSlotCount;
            }
        }

        /// <summary>
        /// Stored on the wrapper, so it stays with the device rather than with this object.
        /// </summary>
        public int ExtraneousSlots
        {
            get => _deviceWrapper.ExtraneousSlots;
            private set => _deviceWrapper.ExtraneousSlots = value;
        }

        /// <summary>
        /// Compares against the summed quantity; an equal count leaves everything unchanged.
        /// </summary>
        public void SetExtensionConnectorsBroad(int count)
        {
            var current = ExtensionConnectorBroadCount;
            if (count > current)
            {
                AddExtensionConnectorsBroad(count);
            }
            else if (count < current)
            {
                RemoveExtensionConnectorsBroad(count);
            }
        }

        /// <summary>
        /// newCount is the target total; it is assigned to the first existing article, not added to
        /// it.
        /// </summary>
        private void AddExtensionConnectorsBroad(int newCount)
        {
            var current = Articles.FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "ExtensionConnectorBroad"));

            if (current == null)
            {
                var connectorMlfb = ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "ExtensionConnectorBroad" })
                    .FirstOrDefault();

                if (connectorMlfb == null)
                {
                    return;
                }
                var connector = new Accessory(connectorMlfb)
                {
                    IsOrder = true,
                    ProposedOrderQuantity = newCount
                };
                _deviceWrapper.Add(connector);
            }
            else
            {
                current.ProposedOrderQuantity = newCount;
            }
        }

        private void RemoveExtensionConnectorsBroad(int newCount)
        {
            // Zero removes every broad-connector article. Otherwise the first one gets the new
            // quantity.
            if (newCount == 0)
            {
                var list = Articles.Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "ExtensionConnectorBroad"));

                foreach (var existing in list)
                {
                    _deviceWrapper.Remove(existing);
                }
            }
            else
            {
                var existing = Articles.FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "ExtensionConnectorBroad"));

                if (existing == null)
                {
                    return;
                }

                existing.ProposedOrderQuantity = newCount;
            }
        }

        /// <summary>
        /// Matched exactly against accessory order numbers to find the single-pole terminal block.
        /// </summary>
        private const string SinglePoleAccessoryMlfb = "3RV2917-5FA00";
        private readonly IDeviceWrapper _deviceWrapper;

        public bool HasSinglePoleTerminalBlock(ILoadFeeder forLoadFeeder)
        {
            // "AssignedLoadFeeders" holds comma-separated feeder ids. The comparison with true
            // makes a missing block or property count as false.
            return SinglePoleTerminalBlock?.GetProperty("AssignedLoadFeeders")?.ToString().Split(',').Contains(forLoadFeeder.Id) == true;
        }

        public void SetSinglePoleTerminalBlocks(IEnumerable<ILoadFeeder> forLoadFeeders)
        {
            // Materialized so the feeders are enumerated once for both the quantity and the id
            // list.
            var loadFeeders = forLoadFeeders.ToList();
            // One block per feeder; with no feeders the block is removed and null returned, so no
            // id list is stored.
            var singlePoleBlock = UpdateAccessory(SinglePoleAccessoryMlfb, loadFeeders.Count);

            var loadFeederIdList = string.Join(",", loadFeeders.Select(lf => lf.Id));

            if (singlePoleBlock == null)
            {
                return;
            }

            singlePoleBlock.SetProperty("AssignedLoadFeeders", loadFeederIdList, true);
        }

        public void SetCableConnectors(string withConnectionType, string withSize, int count)
        {
            // Unknown connection type and size pairs give an empty order number and leave the
            // device unchanged; a count of 0 removes the connector.
            var mlfb = CableConnectorMlfb(withConnectionType, withSize);
            if (string.IsNullOrEmpty(mlfb))
            {
                return;
            }
            UpdateAccessory(mlfb, count);
        }

        private IEnumerable<Accessory> Accessories => _deviceWrapper.Accessories;

        private Accessory? SinglePoleTerminalBlock => Accessories.FirstOrDefault(a => a.Mlfb.Equals(SinglePoleAccessoryMlfb));

        private static string CableConnectorMlfb(string connectionType, string size)
        {
            if (!Constants.CableConnectorMlfbs.TryGetValue(Tuple.Create(connectionType, size), out var mlfb))
            {
                return string.Empty;
            }
            return mlfb;
        }

        /// <summary>
        /// Removes slots greedily, starting with the modules that have the fewest slots. OrderBy
        /// buffers the modules before the first pass, so removing articles inside the loop doesn't
        /// disturb iteration. Only whole modules go, so fewer slots than requested may be removed.
        /// Example: removing 5 slots from two 2-slot modules and one 4-slot module removes both
        /// 2-slot modules, leaves 1, and then stops at the 4-slot one.
        /// </summary>
        private void RemoveExtensionModules(int withTotalSlots)
        {
            var sortedModules = ExtensionModules.OrderBy(ex => SlotCountProperty(ex.Mlfb));

            bool RemovingOneWouldResultInTooFewSlots(int toRemove, int moduleSlots) => toRemove - moduleSlots < 0;

            var remainingModules = withTotalSlots;
            foreach (var module in sortedModules)
            {
                var moduleSlots = SlotCountProperty(module.Mlfb).AsInt();
                if (RemovingOneWouldResultInTooFewSlots(remainingModules, moduleSlots))
                {
                    break;
                }

                // Integer division gives the most whole modules of this size that fit the
                // remaining slots.
                var moduleCountToRemove = remainingModules / moduleSlots;
                // If that covers the article's whole quantity, the article is removed; otherwise
                // only its quantity is reduced.
                if (moduleCountToRemove >= module.ProposedOrderQuantity)
                {
                    _deviceWrapper.Remove(module);
                    remainingModules -= moduleSlots * module.ProposedOrderQuantity;
                }
                else
                {
                    module.ProposedOrderQuantity -= moduleCountToRemove;
                    remainingModules -= moduleSlots * moduleCountToRemove;
                }
            }
        }

        private void AddExtensionModules(int withTotalSlots)
        {
            var extensionModuleMlfb = PreferredExtensionModuleMlfb;
            if (extensionModuleMlfb == null)
            {
                return;
            }

            var slotsOfPreferredExtension = SlotCountProperty(extensionModuleMlfb).AsInt();
            // Rounds up so the added slots cover the request. Example: 6 slots with 4-slot modules
            // gives 2 modules.
            var requiredModuleCount = Convert.ToInt32(Math.Ceiling((double)withTotalSlots / slotsOfPreferredExtension));

            AddExtensionModules(extensionModuleMlfb, requiredModuleCount);
        }

        private string? PreferredExtensionModuleMlfb => ProductService.GetArticleGroupMembers("InfeedSystem3RV29", default, new[] { "InfeedSystemExtension" })
            .OrderByDescending(SlotCountProperty).FirstOrDefault();

        private void AddExtensionModules(string extensionModuleMlfb, int requiredModuleCount)
        {
            // Adds to the quantity of an existing article with the same order number rather than
            // creating a duplicate.
            var existingExtension = ExtensionModules.FirstOrDefault(ex => ex.Mlfb.Equals(extensionModuleMlfb));
            if (null == existingExtension)
            {
                var extension = new Module(extensionModuleMlfb)
                {
                    IsOrder = true,
                    ProposedOrderQuantity = requiredModuleCount
                };
                _deviceWrapper.Add(extension);
            }
            else
            {
                existingExtension.ProposedOrderQuantity += requiredModuleCount;
            }
        }

        private ValueWithUnit SlotCountProperty(string mlfb) => ProductService.GetArticlePropertyValue(mlfb, "SlotCount");

        /// <summary>
        /// Finds an accessory by exact order number and sets its quantity to count. It creates the
        /// accessory when missing, or removes it and returns null for count 0. The returned
        /// accessory lets callers set properties on it.
        /// </summary>
        private Accessory? UpdateAccessory(string mlfb, int count)
        {
            var existing = Accessories.FirstOrDefault(a => a.Mlfb == mlfb);
            if (count == 0)
            {
                if (existing != null)
                {
                    _deviceWrapper.Remove(existing);
                }
                return null;
            }

            if (existing == null)
            {
                existing = new Accessory(mlfb)
                {
                    IsOrder = true,
                    ProposedOrderQuantity = count
                };
                _deviceWrapper.Add(existing);
            }
            else
            {
                existing.ProposedOrderQuantity = count;
            }

            return existing;
        }
    }
}
