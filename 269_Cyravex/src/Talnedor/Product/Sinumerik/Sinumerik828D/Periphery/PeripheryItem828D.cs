/*
 * A periphery item whose allowed count depends on the application area and software package chosen
 * in the 828D filter model.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Periphery
{
    internal class PeripheryItem828D : PeripheryItem
    {
        private readonly PeripheryData828D _data;
        private readonly IUpdateHandler _updateHandler;

        public PeripheryItem828D(PeripheryData828D data, IUpdateHandler updateHandler)
            : base(data.Mlfb)
        {
            _data = data;
            _updateHandler = updateHandler;
        }

        /// <summary>
        /// Returns the first row whose area and package both match the names of the current enum
        /// values, compared exactly and case-sensitively, so the stored strings must equal the enum
        /// member names. If no row matches, the item is limited to 0.
        /// </summary>
        public override int GetMaxCount()
        {
            FilterSoftwareModel828D filter = _updateHandler.GetFilterModel828D();
            foreach (MaxCountData828D maxCount in _data.McuMaxCounts)
            {
                if (maxCount.ApplicationArea == filter.ApplicationArea.ToString() &&
                    maxCount.SoftwarePackage == filter.SoftwarePackage.ToString())
                {
                    return maxCount.MaxCount;
                }
            }

            return 0;
        }

        public override IReadOnlyList<PeripheryMlfbMaxCountData> AccessoryList => _data.AccessoryList;
    }
}
