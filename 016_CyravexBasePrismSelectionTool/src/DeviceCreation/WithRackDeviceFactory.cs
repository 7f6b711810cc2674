using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    /// <summary>
    /// Basisklasse für die Erzeugung von Geräten mit Rack
    /// </summary>
    internal abstract class WithRackDeviceFactory : DeviceFactory
    {
        /// <summary>
        /// Also supplies the configuration wizard service needed when default accessories are
        /// computed.
        /// </summary>
        private readonly ITstServiceWrapper _tstServiceWrapper;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tstServiceWrapper"></param>
        /// <param name="solutionGraph"></param>
        /// <param name="modifyExistingDevice"></param>
        protected WithRackDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(tstServiceWrapper.LocaleAppComponent,  tstServiceWrapper.AccessoryTypeService,  tstServiceWrapper.ProductService, solutionGraph, modifyExistingDevice)
        {
            _tstServiceWrapper = tstServiceWrapper;
        }

        /// <inheritdoc />
        public override Article AddArticle(string mlfb)
        {
            // Fails if no device exists yet; every path below writes into Device.
            FactoryHasDevice();
            var article = CreateArticle(mlfb, DeviceType);

            // Racks go straight into the device, modules are plugged into a free rack slot, and
            // anything else is added unplugged.
            if (article is Rack rack)
            {
                AddRackToDevice(Device, rack);
                return rack;
            }

            return article switch
            {
                Module module => AddModule(module, mlfb),
                _ => AddArticle(null, null, mlfb)
            };
        }

        private Article AddModule(Module module, string mlfb)
        {
            // If there is no rack yet, a default rack with slots is created first so the module
            // has somewhere to go.
            var racks = SolutionGraph.GetArticlesUnplugged<Rack>(Device).ToList();

            if (!racks.Any())
            {
                AddRackWithSlots();
                racks = SolutionGraph.GetArticlesUnplugged<Rack>(Device).ToList();
            }

            var slot = GetPlugableSlot(module, racks);

            if (null == slot)
            {
                // When no slot accepts the module, it is added to the device without a slot rather
                // than refused.
                return AddArticle(null, null, mlfb);
            }

            var rack = slot.GetRack(SolutionGraph);

            return AddArticle(rack, slot.Name, mlfb);
        }

        /// <inheritdoc />
        public override Article AddArticle(string mlfb, Slot slot)
        {
            FactoryHasDevice();
            // Rack slots and module slots are handled differently; with a null slot the article
            // goes straight into the device.
            if (slot?.Source is Rack)
            {
                var article = CreateArticle(mlfb, DeviceType);
                article.IsOrder = Device.IsOrder;
                AddArticleInSlotOrDevice(slot, article, Device);
                AddSlots(Device, article);
                AddNetworkInterfaces(article);

                return article;
            }

            // A slot owned by another article is filled through the module path, which adds no
            // child slots to the new article.
            if (slot?.Source is Article article1)
            {
                return AddArticleIntoModule(article1, slot.Name, mlfb);
            }

            {
                var article = CreateArticle(mlfb, DeviceType);
                article.IsOrder = Device.IsOrder;
                AddArticleInSlotOrDevice(slot, article, Device);
                AddSlots(Device, article);
                AddNetworkInterfaces(article);

                return article;
            }
        }

        /// <inheritdoc />
        protected override Slot NextFreeSlot(Slot afterSlot, string forMlfb)
        {
            var currentSlot = afterSlot;

            // Searches forward from the slot after afterSlot; a null afterSlot gives null at once,
            // and null also means no later slot fits.
            do
            {
                currentSlot = currentSlot?.GetSuccessorSlot(SolutionGraph);
            }
            while (currentSlot != null && !CanPlugInto(Device, currentSlot, forMlfb));

            return currentSlot;
        }

        /// <inheritdoc />
        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            FactoryHasDevice();

            Slot slot = null;

            // The slot is looked up only when both rack and name are given; otherwise the article
            // is added to the device directly.
            if (null != rack && !string.IsNullOrEmpty(slotName))
            {
                slot = rack.GetSlots(SolutionGraph).FirstOrDefault(r => r.Name == slotName);
            }


            return AddArticle(mlfb, slot);
        }

        /// <summary>
        /// Fügt einen Artikel in einen Sammelplatz (<see cref="Slot"/>) oder in ein <see cref="Device"/>.
        /// </summary>
        /// <param name="slot">Sammelplatz, in den der Artikel gesteckt werden soll</param>
        /// <param name="article">Artikel, welcher hinzugefügt werden soll</param>
        /// <param name="device">In diesem Gerät befindet sich die Art</param>
        protected virtual void AddArticleInSlotOrDevice(Slot slot, Article article,Device device)
        {
            if (slot == null)
            {
                device.Add(article, SolutionGraph);
                return;
            }

            slot.Add(article, SolutionGraph);
        }

        /// <summary>
        /// Fügt eine Default Datensätze dem Artikel hinzu
        /// </summary>
        /// <param name="article">Artikel, für welchen er Datensätze erzeugt werden sollen</param>
        public override void AddDefaultAccessories(Article article)
        {
            try
            {
                var defaultChildren = GetDefaultAccessories(article);
                // Each accessory counts once per proposed order quantity, so Except compares
                // against every ordered unit.
                var accessoriesMlfb = article.GetAccessories(SolutionGraph).SelectMany(a => Enumerable.Repeat(a.Mlfb, a.ProposedOrderQuantity));
                // Except also removes duplicates, so a default accessory that is needed several
                // times is proposed only once.
                var newChildren = defaultChildren.Except(accessoriesMlfb);
                AddAccessories(article, newChildren);
            }
            catch (Exception ex)
            {
                // Any failure is turned into a DeviceFactoryException that keeps only the message
                // of the inner exception.
                throw new DeviceFactoryException("Could not add default accessory to article. " + ex.Message);
            }
        }

        /// <summary>
        /// Gibt die Default Kinder des Artikels zurück
        /// </summary>
        /// <param name="article">Der Artikel bei welchem man die Default Datensätze ermitteln will</param>
        /// <returns>Welche Accessories als default auf diesem Artikel ausgewählt sind.</returns>
        protected IEnumerable<string> GetDefaultAccessories(Article article)
        {
            // Articles with an accessory type selection engine use that engine; all others use the
            // accessory type reader.
            if (ProductService.HasProperty(article.Mlfb, "AccessoryTypeSelectionEngine"))
            {
                return GetSelectionEngineDefaultAccessories(article);
            }

            var accessoryTypeReader = AccessoryTypeService.GetAccessoryTypeReader(article.Mlfb);

            // If the reader is invalid or has no groups, there are no defaults, and this happens
            // before the device check.
            if (!accessoryTypeReader.IsValid || accessoryTypeReader.AccessoryGroups.Count == 0)
            {
                return Array.Empty<string>();
            }

            var device = SolutionGraph.GetDevice(article);

            // Filtering needs the device context, so an article that is not in a device cannot get
            // default accessories.
            if (device == null)
            {
                throw new DeviceFactoryException("Article is not in device.");
            }

            var slot = SolutionGraph.GetSlot(article);
            accessoryTypeReader.Filter(SolutionGraph, device, slot);

            var accessoryTypeItem = new AccessoryTypeItem(AccessoryTypeService, _tstServiceWrapper.ConfigurationWizardService,
                ProductService, SolutionGraph, LocaleAppComponent, accessoryTypeReader);
            // The defaults are taken from the first accessory group only.
            accessoryTypeItem.SwitchAccessoryGroup(accessoryTypeItem.AccessoryGroups.First());

            return accessoryTypeItem.GetArticles().ToList();
        }

        private IEnumerable<string> GetSelectionEngineDefaultAccessories(Article article)
        {
            var slot = SolutionGraph.GetSlot(article);
            IAccessorySelection accessorySelection = new AccessorySelectionFactory(_tstServiceWrapper).ProduceAccessorySelection(article, Device, slot);
            var modelViewModelFactory = new DefaultOptionViewModelFactory();
            accessorySelection.Init(modelViewModelFactory);

            // The result is lazy, so the selection result is read each time the sequence is
            // enumerated.
            return accessorySelection.Result().Select(x => x.Mlfb);
        }

        /// <summary>
        /// Fügt die Netzwerkverbindungen im zu erzeugenden Artikel an
        /// </summary>
        /// <param name="article"></param>
        protected virtual void AddNetworkInterfaces(Article article)
        {
            article.SetNetworkInterfacesAndPortsToArticle(SolutionGraph, ProductService);
        }

        /// <summary>
        /// Erzeugt einen Rack
        /// </summary>
        public sealed override void AddRackWithSlots()
        {
            AddRackWithSlotsInternal(Device);
        }

        /// <summary>
        /// Erzeugt einen Rack
        /// </summary>
        protected abstract void AddRackWithSlotsInternal(Device device);

        /// <summary>
        /// Fügt den eine Rack in ein Device ein
        /// </summary>
        /// <param name="device">das Device</param>
        /// <param name="rack">das rack</param>
        private void AddRackToDevice(Device device, Rack rack)
        {
            // The rack inherits the order flag and is added to the graph before interfaces and
            // slots, which are attached to the graph node.
            rack.IsOrder = device.IsOrder;
            device.Add(rack, SolutionGraph);
            rack.SetNetworkInterfacesAndPortsToArticle(SolutionGraph, ProductService);
            SetRackType(rack);

            AddSlots(device, rack);
        }

        /// <summary>
        /// Transportiert den Rackservice zur richtigen Methode
        /// </summary>
        /// <param name="device">Gerät</param>
        /// <param name="article">Artikel</param>
        protected void AddSlots(Device device, Article article)
        {
            switch (article)
            {
                case Rack rack:
                    rack.Add(device, ProductService, SolutionGraph);
                    break;
                case Module module:
                    // Module slots are created from the "Central" slot types, ordered by their
                    // position in the rack.
                    foreach (var slot in ProductService.GetSlotTypes(article.Mlfb, device.DeviceTypeId, "Central").OrderBy(st => st.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
                    {
                        module.AddSlots(SolutionGraph, slot);
                    }
                    break;
            }
        }

        /// <summary>
        /// Kann in den Slot eines Module gesteckt werden
        /// </summary>
        /// <param name="device">Dein Device</param>
        /// <param name="slot">Der Slot</param>
        /// <param name="module">Das Module</param>
        /// <returns>True wenn es gesteckt werden kann</returns>
        protected virtual bool CanPlugInto(Device device, Slot slot, Module module)
        {
            // The cheap check of whether the slot is free runs first, before the product rule and
            // catalog filter checks.
            if (!IsSlotFree(slot))
            {
                return false;
            }

            if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph))
            {
                return false;
            }

            var catalogWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);

            return catalogWrapper.CanPlugInto(slot, module);
        }

        /// <summary>
        /// Kann in den Slot eines Module gesteckt werden
        /// </summary>
        /// <param name="device">Dein Device</param>
        /// <param name="slot">Der Slot</param>
        /// <param name="moduleMlfb">Das Module das gesteckt weren soll</param>
        /// <returns>True wenn es gesteckt werden kann</returns>
        protected virtual bool CanPlugInto(Device device, Slot slot, string moduleMlfb)
        {
            // A temporary module is created from the article number only so the module check can
            // be reused; it is not added to the graph.
            return CanPlugInto(device, slot, new Module(moduleMlfb));
        }

        /// <inheritdoc />
        public override Device CreateDeviceInternal(Project project, string name)
        {
            // Device is set before AddRackIfAllowed, which reads Device; the order flag is set
            // only after the rack exists.
            Device = SolutionFactory.CreateDevice(name, DeviceType);
            ProjectHelper.AddDevice(SolutionGraph, project, Device);
            AddRackIfAllowed();
            Device.IsOrder = true;

            return Device;
        }

        /// <summary>
        /// Gibt den Slot zurück der am besten geeignet ist
        /// </summary>
        /// <param name="module">Module was Gesetzt werden soll</param>
        /// <param name="racks">Liste der Racks die in Frage kommen</param>
        /// <returns>Slot</returns>
        protected virtual Slot GetPlugableSlot(Module module, List<Rack> racks)
        {
            // Racks are tried in the given order and their slots in graph order; the first slot
            // that fits wins.
            foreach (var rack in racks)
            {
                var slot = rack.GetSlots(SolutionGraph).FirstOrDefault(slot => CanPlugInto(Device, slot, module));

                if (null != slot)
                {
                    return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Prüft ob der Slot noch frei ist und benutzt werden kann
        /// </summary>
        /// <param name="slot">der Slot</param>
        /// <returns>True wenn er benutzt werden kann</returns>
        internal bool IsSlotFree(Slot slot)
        {
            return !slot.HasModule(SolutionGraph);
        }

        /// <inheritdoc />
        public override Article AddArticleIntoModule(Article article, string slotName, string mlfb)
        {
            return PlugArticleIntoModule(mlfb, article, slotName);
        }

        /// <summary>
        /// Setzt einen zusätzlichen Artikel in einen Slot eines module
        /// Dieser Artikel darf aber nur das machen was für TRS als sonderfunktion gebraucht wird.
        /// </summary>
        /// <param name="mlfb">Artikel der hinzugefügt werden soll</param>
        /// <param name="module">Module in welches der Artikel gesteckt werden soll</param>
        /// <param name="slotName">Name des Slotname in den der Artikel gesteckt werden soll</param>
        /// <returns>Der gesteckte Artikel</returns>
        private Article PlugArticleIntoModule(string mlfb, Article module, string slotName = null)
        {
            var slots = SolutionGraph.GetSlots(module).ToList();
            // Without a slot name the first slot of the module is used; with an unknown name the
            // result is null and nothing is added.
            var slot = slots.FirstOrDefault();

            if (!string.IsNullOrEmpty(slotName))
            {
                slot = slots.FirstOrDefault(x => x.Name == slotName);
            }

            if (null == slot)
            {
                return null;
            }

            var article = CreateArticle(mlfb, DeviceType);
            // A plugged article inherits the order flag of its module, not the device's.
            article.IsOrder = module.IsOrder;
            slot.Add(article, SolutionGraph);
            AddNetworkInterfaces(article);

            return article;
        }

        /// <summary>
        /// Fügt ein Rack hinzu falls das erlaubt ist.
        /// </summary>
        private void AddRackIfAllowed()
        {
            var property = ProductService.GetArticlePropertyValue(Device.DeviceTypeId, "PreventInitialRackCreation");

            // The initial rack is skipped only when the device type explicitly sets
            // PreventInitialRackCreation to true.
            if (!property.IsNull && property.AsBool())
            {
                return;
            }

            AddRackWithSlots();
        }

        /// <summary>
        /// Setzt den Racktype anhand des Device.
        /// </summary>
        /// <param name="rack">Das Rack</param>
        protected virtual void SetRackType(Rack rack)
        {
        }
    }
}
