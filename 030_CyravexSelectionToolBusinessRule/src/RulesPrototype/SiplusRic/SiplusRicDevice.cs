/*
 * Presents one device node of the solution graph to rules, answering questions about its own
 * unplugged articles and about the controller it reaches. The controller is the first target of a
 * direct outgoing "EngineeringSoftware" connection whose device type is one of three controller
 * types, and the CPU and the controller's memory card are looked up among the modules plugged in
 * that controller's racks. Nothing is cached, so every member walks the graph again; with no
 * controller, the controller members give false, an empty id or a null accessory.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Accessory = Cyravex.Business.SelectionTool.Model.Accessory;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic
{
    internal class SiplusRicDevice : DeviceBase, ISiplusRicDevice
    {
        private readonly Device _device;

        public SiplusRicDevice(Device device, RuleEngineServiceWrapper ruleEngineServiceWrapper)
            : base(device, ruleEngineServiceWrapper)
        {
            _device = device;
        }

        public bool HasConnectionToController
        {
            get
            {
                return GetController() != null;
            }
        }

        public string ControllerDeviceType
        {
            get
            {
                // First throws InvalidOperationException when the device has no article in the
                // "Software" group; the result comes from that article's "AssociatedDeviceType"
                // property, not from the connected controller.
                var mlfb = Articles<Module>("Software").First().Mlfb;
                return Property(mlfb, "AssociatedDeviceType");
            }
        }

        /// <summary>
        /// Yields this device's unplugged articles of type TArticle whose order number belongs to
        /// the given article group, evaluated lazily on each enumeration.
        /// </summary>
        private IEnumerable<TArticle> Articles<TArticle>(string articleGroup)
            where TArticle : Article
        {
            return _device.GetArticlesUnplugged<TArticle>(SolutionGraph)
                .Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, articleGroup));
        }

        private string Property(string mlfb, string key)
        {
            return ProductService.GetArticlePropertyValue(mlfb, key).AsString();
        }

        public bool HasMemoryCard
        {
            get
            {
                // Checks the device's own unplugged articles, unlike ControllerHasMemoryCard,
                // which checks cards on the controller's modules.
                return Articles<Accessory>("MemoryCard").Any();
            }
        }

        public bool ControllerHasMemoryCard
        {
            get
            {
                return GetControllerMemoryCard() != null;
            }
        }

        public IAccessory ControllerMemoryCard
        {
            get
            {
                var memoryCard = GetControllerMemoryCard();

                // Gives a null-object accessory rather than null when the controller has no card.
                return memoryCard != null
                    ? SolutionAdapter.CreateAccessory(memoryCard)
                    : SolutionAdapter.CreateNullAccessory();
            }
        }

        public IAccessory SoftwareMemoryCard
        {
            get
            {
                var memoryCard = Articles<Accessory>("MemoryCard").FirstOrDefault();

                return memoryCard != null
                    ? SolutionAdapter.CreateAccessory(memoryCard)
                    : SolutionAdapter.CreateNullAccessory();
            }
        }

        public string SoftwareDeviceId => _device.Id;

        /// <summary>
        /// Empty string, not null, when no controller is connected.
        /// </summary>
        public string ControllerDeviceId => GetController()?.Id ?? string.Empty;

        public string CpuId => GetCpu()?.Id ?? string.Empty;

        public bool ControllerHasCpu
        {
            get
            {
                return GetCpu() != null;
            }
        }

        public bool IsCpuOfType(string type)
        {
            // With no CPU the order number passed on is null, so the result depends on how the
            // product service treats a null order number.
            return ProductService.IsMemberOfArticleGroup(GetCpu()?.Mlfb, type);
        }

        private Module GetCpu()
        {
            var device = GetController();
            if (device == null)
            {
                return null;
            }

            // Takes the first CPU in the order GetArticlesPluggedInRacks yields; any later CPU is
            // ignored.
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                .FirstOrDefault(IsCpu);
        }

        private bool IsCpu(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
        }

        private Accessory GetControllerMemoryCard()
        {
            var controller = GetController();
            if (controller == null)
            {
                return null;
            }

            // Scans the controller's modules in rack order and returns the first memory card found
            // on a CPU or interface module; e.g. a CPU without a card followed by an interface
            // module holding one yields the interface module's card.
            foreach (var controllerModule in controller.GetArticlesPluggedInRacks<Module>(SolutionGraph))
            {
                if (!IsCpuOrIm(controllerModule))
                {
                    continue;
                }

                var memoryCard = controllerModule
                    .GetAccessories(SolutionGraph)
                    .FirstOrDefault(IsMemoryCard);
                if (memoryCard != null)
                {
                    return memoryCard;
                }
            }

            return null;
        }

        private bool IsCpuOrIm(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
        }

        private bool IsMemoryCard(Accessory accessory)
        {
            return ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "MemoryCard");
        }

        private Device GetController()
        {
            // Only direct outgoing connections count; targets that are not Device objects are
            // dropped by OfType, and among the rest the first with a controller type wins.
            return ConnectionHelper.GetDirectOutgoingConnections(SolutionGraph, _device)
                .Where(c => c.ConnectionType == "EngineeringSoftware")
                .Select(c => c.Target)
                .OfType<Device>()
                .FirstOrDefault(IsController);
        }

        private static bool IsController(Device d)
        {
            // Exact, case-sensitive comparison against three literal type ids.
            return d.DeviceTypeId is "S7_1500" or "S7_400" or "S7_300";
        }
    }
}
