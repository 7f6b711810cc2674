/*
 * Reads and writes one device's configuration in a solution graph, where each category is an
 * ArticleContainer directly under the Device whose direct child articles are the selected items.
 * The constructor fills in any omitted collaborators from the service locator and then builds
 * WrappedDevice through a data provider factory and a device factory. Each Load method asks
 * GetArticlesInContainer for one container type and maps those articles, plus their own direct
 * child articles as accessories, into a view model. Each Save method passes its model to an update
 * command and executes it at once. Subclasses must supply LoadFilterSoftwareModel and
 * Save(MotionControllerModel).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Rules;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    /// <summary>
    /// Every property is assigned only in the constructor and has no setter, so one instance stays
    /// bound to one Device and one graph for its lifetime.
    /// </summary>
    internal abstract class PersistenceBase : IPersistence
    {
        internal IMessenger Messenger { get; }
        internal IProductService ProductService { get; }
        internal ISolutionGraph SolutionGraph { get; }
        internal IMotionControlAccessorProvider MotionControlAccessorProvider { get; }
        internal ISolutionGraphAppComponent SolutionGraphAppComponent { get; }
        public Device Device { get; }
        public ISinumerikDevice WrappedDevice { get; }

        protected PersistenceBase
            (Device device, ISolutionGraph solutionGraph, IMotionControlAccessorProvider motionControlAccessProvider, ILocalizationService localizationService, ISolutionGraphAppComponent? solutionGraphAppComponent = null, IProductService? productService = null, IMessenger? messenger = null)
        {
            Device                           = device;
            SolutionGraph                    = solutionGraph;
            // The optional collaborators fall back to ServiceLocator.Current, so a locator must be
            // configured before this constructor runs whenever any of them is omitted.
            SolutionGraphAppComponent        = solutionGraphAppComponent ?? ServiceLocator.Current.GetInstance<ISolutionGraphAppComponent>();
            MotionControlAccessorProvider    = motionControlAccessProvider;
            ProductService                   = productService ?? ServiceLocator.Current.GetInstance<IProductService>();
            Messenger                        = messenger ?? ServiceLocator.Current.GetInstance<IMessenger>();
            // This gets the resolved ProductService property, not the raw productService argument,
            // so the data provider factory receives a service even when the caller omitted it.
            var sinumerikDataProviderFactory = new SinumerikDataProviderFactory(ProductService, motionControlAccessProvider, localizationService);
            var sinumerikDeviceFactory       = new SinumerikDeviceFactory(solutionGraph, sinumerikDataProviderFactory, ProductService);
            // WrappedDevice is computed once, here, from the Device and the resolved services. It
            // is not rebuilt by the Load or Save methods below.
            WrappedDevice = sinumerikDeviceFactory.GetSinumerikDevice(Device);
        }

        public ControlPanelModel LoadControlPanelModel()
        {
            // A device without a "ControlPanels" container gets an empty sequence, not null, so it
            // takes the same early return as an empty container.
            var mcps = GetArticlesInContainer("ControlPanels").ToList();

            if (!mcps.Any())
            {
                return new ControlPanelModel();
            }

            var model = new ControlPanelModel();

            foreach (var controlPanel in mcps)
            {
                // This query is lazy. It is materialised by ToList when the item is added below,
                // inside the same loop iteration.
                var accessories = SolutionGraph.GetDirectChildren<Article>(controlPanel)
                                               .Select(accessory => new ControlPanelAccessoryModel
                                                                    {
                                                                        Mlfb = accessory.Mlfb,
                                                                        Count = accessory.ProposedOrderQuantity,
                                                                    });

                // A missing property or a value that is not a valid Guid string gives Guid.Empty,
                // so several items can end up sharing the empty id.
                if (!Guid.TryParse(controlPanel.GetProperty("ControlPanelItemId")?.ToString(), out var itemId))
                {
                    itemId = Guid.Empty;
                }

                model.Items.Add(new ControlPanelModelItem
                                {
                                    Id          = itemId,
                                    Mlfb        = controlPanel.Mlfb,
                                    Accessories = accessories.ToList(),
                                });
            }

            return model;
        }

        public MotionControllerModel LoadMotionControllerModel()
        {
            // SelectedController is the Mlfb of the first article in the "Ppu" container, or null
            // when there is none.
            var ppu = GetStoredPpuMlfb();

            return new MotionControllerModel
                   {
                       SelectedController = ppu,
                       DisclaimerAccepted = Device.GetKeyValueAsBool("SinumerikDisclaimerWarning"),
                   };
        }

        public PeripheryModel LoadPeripheryModel()
        {
            var peripheries = GetArticlesInContainer("Periphery").ToList();

            if (!peripheries.Any())
            {
                return new PeripheryModel();
            }

            var model = new PeripheryModel();

            foreach (var periphery in peripheries)
            {
                var accessories = SolutionGraph.GetDirectChildren<Article>(periphery);

                // Periphery items read their id from "PeripheryItemId", while control panels and
                // panels both use "ControlPanelItemId".
                if (!Guid.TryParse(periphery.GetProperty("PeripheryItemId")?.ToString(), out var itemId))
                {
                    itemId = Guid.Empty;
                }

                model.SelectedPeripheryAndAccessories.Add(new PeripheryItemModel
                                                          {
                                                              Id          = itemId,
                                                              Mlfb        = periphery.Mlfb,
                                                              Accessories = accessories.ToDictionary(a => a.Mlfb, a => a.ProposedOrderQuantity),
                                                          });
            }

            return model;
        }

        public DocumentationModel LoadDocumentationModel()
        {
            // There is no early return here: a missing or empty "Documentation" container gives a
            // model whose Items list is empty.
            var documents = GetArticlesInContainer("Documentation").ToList();

            return new DocumentationModel
                   {
                       Items = documents.Select(x => x.Mlfb).ToList(),
                   };
        }

        public PanelsModel LoadPanelsModel()
        {
            var panels = GetArticlesInContainer("Panels").ToList();

            if (!panels.Any())
            {
                return new PanelsModel();
            }

            var model = new PanelsModel();

            foreach (var panel in panels)
            {
                var accessories = SolutionGraph.GetDirectChildren<Article>(panel);

                // This reads the same "ControlPanelItemId" key that LoadControlPanelModel uses.
                if (!Guid.TryParse(panel.GetProperty("ControlPanelItemId")?.ToString(), out var itemId))
                {
                    itemId = Guid.Empty;
                }

                model.Panels.Add(new Panel
                                 {
                                     Id          = itemId,
                                     Mlfb        = panel.Mlfb,
                                     Accessories = accessories.Select(x => x.Mlfb).ToList(),
                                 });
            }

            return model;
        }

        public void Save(ControlPanelModel model)
        {
            var command = new UpdateMcpCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);
            // The command is built from the current collaborators and run synchronously, with null
            // as the command parameter.
            command.Execute(null);
        }

        public void Save(PeripheryModel model)
        {
            var command = new UpdatePeripheryCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);
            command.Execute(null);
        }

        public void Save(DocumentationModel model)
        {
            var command = new UpdateDocumentationCommand(Device, model, SolutionGraph, SolutionGraphAppComponent, ProductService, Messenger);
            command.Execute(null);
        }

        public abstract FilterSoftwareModel LoadFilterSoftwareModel();

        public abstract void Save(MotionControllerModel model);

        internal IEnumerable<Article> GetArticlesInContainer(string containerType)
        {
            // Only direct children of Device are searched. The first container whose ContainerType
            // equals the argument exactly, case included, wins, and any later container of the
            // same type is ignored.
            if (SolutionGraph.GetDirectChildren<ArticleContainer>(Device)
                             .FirstOrDefault(c => c.ContainerType == containerType) is { } container)
            {
                return SolutionGraph.GetDirectChildren<Article>(container);
            }

            // An empty array rather than null lets every caller enumerate or call ToList without a
            // null check.
            return Array.Empty<Article>();
        }

        internal string? GetStoredPpuMlfb()
        {
            var ppu = GetArticlesInContainer("Ppu").FirstOrDefault();

            return ppu?.Mlfb;
        }

        internal int ParseIntProperty(string key)
        {
            // A missing property or a value that does not parse as an int gives 0. For example,
            // "12" gives 12, while "12.5" and null both give 0.
            if (!int.TryParse(Device.GetProperty(key)?.ToString(), out var integer))
            {
                return 0;
            }

            return integer;
        }

        internal double ParseDoubleProperty(string key)
        {
            // double.TryParse uses the current culture, so which decimal separator is accepted
            // depends on it. Unparseable or missing values give 0.
            if (!double.TryParse(Device.GetProperty(key)?.ToString(), out var integer))
            {
                return 0;
            }

            return integer;
        }

        internal int TryParseProperty(string propertyKey)
        {
            // Behaves the same as ParseIntProperty: 0 for a missing or non-integer value,
            // otherwise the parsed number.
            if (!int.TryParse(Device.GetProperty(propertyKey)?.ToString(), out var parsedItemCount))
            {
                return 0;
            }

            return parsedItemCount;
        }
    }
}
