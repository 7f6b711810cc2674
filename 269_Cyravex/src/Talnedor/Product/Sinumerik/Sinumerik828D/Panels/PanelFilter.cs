/*
 * Decides which panels fit the selected PPU and how many panels may be configured. The PPU is read
 * from the 828D filter model on every call, so results follow the current selection.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Panels.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Panels
{
    internal sealed class PanelFilter : IPanelFilter
    {
        private readonly IUpdateHandler _updateHandler;
        private readonly ISinumerikDataProvider _dataProvider;

        public PanelFilter(IUpdateHandler updateHandler, ISinumerikDataProvider dataProvider)
        {
            _updateHandler = updateHandler;
            _dataProvider = dataProvider;
        }

        public List<PanelWithAccessories> GetPanels()
        {
            // The selected PPU is mapped to its MCU device type, and panels are then matched
            // against that type.
            string? basicDeviceType = BasicDeviceTypeHelper.GetTypeOfMcu(GenericJsonLoader.Static, SelectedPpu);

            if (basicDeviceType == null)
            {
                // If no device type is known for the PPU, no panel is offered.
                return new List<PanelWithAccessories>();
            }
            // A panel is kept only when its list of basic device types contains the resolved type.
            return PanelAccessoriesLoader.Load().Where(p => p.ForBasicDeviceTypes.Contains(basicDeviceType)).ToList();
        }

        /// <summary>
        /// The limit comes from the data provider for the PPU that is currently selected.
        /// </summary>
        public int MaximumPanelCount()
        {
            string mlfb = _updateHandler.GetFilterModel828D().SelectedPpu;
            return _dataProvider.MaximumPanelCount(mlfb);
        }

        private string SelectedPpu => _updateHandler.GetFilterModel828D().SelectedPpu;
    }
}
