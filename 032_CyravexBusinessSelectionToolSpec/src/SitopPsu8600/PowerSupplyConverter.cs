/*
 * Rebuilds a device's power supplies in the solution graph so their placement fits the device
 * type. On a SitopPsu8600 device they sit in the first slot of a rack; on any other device they
 * hang directly under it. Convert acts only when rack presence, or any supply's Module class,
 * disagrees with the product data. It then ensures a rack where needed and replaces each supply
 * with a new article of the same mlfb. Finally it moves each supply's network interface links to
 * the new article and removes the old supplies and any unwanted racks.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using static Cyravex.Business.SelectionTool.Helper.SolutionProductHelper;

namespace Cyravex.Business.SelectionTool.Specific.SitopPsu8600
{
    public class PowerSupplyConverter
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        public PowerSupplyConverter(ISolutionGraph solutionGraph, IProductService productService)
        {
            _solutionGraph = solutionGraph;
            _productService = productService;
        }

        /// <summary>
        /// Returns null when the device should have no rack; otherwise it reuses the first existing
        /// rack or creates one with seven slots.
        /// </summary>
        private Rack? AddRack(Device device)
        {
            if (!ShouldHaveRack(device))
            {
                return null;
            }

            if (HasRack(device))
            {
                return device.GetArticlesAllWithOrderOnly<Rack>(_solutionGraph).First();
            }

            var rack = Psu8600Helper.CreateRack(_solutionGraph, device);
            Psu8600Helper.CreateSlots(_solutionGraph, rack);

            return rack;
        }

        public void Convert(Device device)
        {
            if (!NeedBeConverted(device))
            {
                return;
            }

            var rack = AddRack(device);

            // ToList fixes the set before replacements are added, so only the original supplies
            // are replaced and then removed.
            var powerSupplies = device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph).Where(Dc24VoltNetworkHelper.IsPowerSupply).ToList();
            foreach (var powerSupply in powerSupplies)
            {
                var newDevice = CreateNewArticle(device, powerSupply.Mlfb, rack);
                SwitchNetworkInterfaces(powerSupply, newDevice);
                // The replacement keeps the ordered state of the supply it replaces.
                newDevice.IsOrder = powerSupply.IsOrder;
            }

            // Removal comes only after every interface link has been re-pointed to a replacement.
            _solutionGraph.Remove(powerSupplies);
            RemoveRacks(device);
        }

        private Article CreateNewArticle(Device device, string newMlfb, Rack? rack)
        {
            var newArticle = CreateArticle(newMlfb, _productService, device.DeviceTypeId);
            if (null != rack)
            {
                rack.GetSlots(_solutionGraph)
                    .First()
                    .Add(newArticle, _solutionGraph);
            }
            else
            {
                device.Add(newArticle, _solutionGraph);
            }

            return newArticle;
        }

        private bool HasRack(Device device)
        {
            return _solutionGraph.GetRacks(device).Any();
        }

        private bool ShouldBeModule(string mlfb)
        {
            return _productService.GetArticleType(mlfb) == "M";
        }

        public bool NeedBeConverted(Device device)
        {
            return NeedsRackConversion(device) || NeedsModuleConversion(device);
        }

        private bool NeedsModuleConversion(Device device)
        {
            return device.GetArticlesAllWithOrderOnly<Article>(_solutionGraph)
                .Where(Dc24VoltNetworkHelper.IsPowerSupply)
                .Any(s => !((s is Module) == ShouldBeModule(s.Mlfb)));
        }

        private bool NeedsRackConversion(Device device)
        {
            var has = HasRack(device);
            var should = ShouldHaveRack(device);

            // True for a rack on a non-SitopPsu8600 device, or for no rack on a SitopPsu8600
            // device.
            return has != should;
        }

        private void RemoveRacks(Device device)
        {
            if (ShouldHaveRack(device) || !HasRack(device))
            {
                return;
            }

            foreach (var rack in device.GetArticlesAllWithOrderOnly<Rack>(_solutionGraph).ToList())
            {
                _solutionGraph.Remove(rack);
            }
        }

        private static bool ShouldHaveRack(Device device)
        {
            return device.DeviceTypeId == "SitopPsu8600";
        }

        private void SwitchNetworkInterfaces(Article source, Article target)
        {
            foreach (var networkInterface in source.GetNetworkInterfacesDirect(_solutionGraph))
            {
                foreach (var edge in _solutionGraph.GetOutgoingAssociations(source)
                    .Where(edge => edge.Target as Model.Network.NetworkInterface == networkInterface)
                    .ToList())

                {
                    // The association itself is kept and only its source moves, so the interface
                    // attaches to the new article rather than being recreated; ToList lets edges
                    // change while looping.
                    edge.Source = target;
                }
            }
        }
    }
}
