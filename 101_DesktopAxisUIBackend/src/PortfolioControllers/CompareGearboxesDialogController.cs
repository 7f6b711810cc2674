/*
 * Supplies a gearbox comparison dialog with series data for the gearbox ids given at construction.
 * Initialize and Deinitialize do nothing, and no data is held between reads.
 */
using Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Common.ApplicationServices.Commons;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public class CompareGearboxesDialogController : IController
    {
        private readonly IReadOnlyList<int> _visibleGearBoxIds;
        private readonly ISS_GetGearboxDataForCompare _gearCompareService;

        public CompareGearboxesDialogController(IReadOnlyList<int> visibleGearBoxIds, ISS_GetGearboxDataForCompare gearCompareService)
        {
            _visibleGearBoxIds = visibleGearBoxIds;
            _gearCompareService = gearCompareService;
        }

        public void Deinitialize() { }

        public void Initialize() { }

        /// <summary>
        /// Each read sends a new synchronous request with the stored ids and returns its Gearboxes
        /// list, so reading twice repeats the service call.
        /// </summary>
        public IList<IPortSelGearboxSeries> GearboxData => _gearCompareService.RequestSync(new GetGearboxDataForCompareInput(this._visibleGearBoxIds)).Gearboxes;
    }
}
