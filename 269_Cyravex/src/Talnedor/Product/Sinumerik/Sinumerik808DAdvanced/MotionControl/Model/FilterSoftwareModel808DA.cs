/*
 * Holds the 808DA filter state: chosen PPU, application area, layout, mounting position and
 * required axes. It combines this with the axes already connected on the device to give the axis
 * count used by filtering and rules. The connected count is computed on every read through the
 * data provider and motion-control accessors, so it follows changes to the device without being
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model
{
    internal class FilterSoftwareModel808DA : FilterSoftwareModel
    {
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly ISinumerikDataProvider _sinumerikDataProvider;
        private readonly Device _device;

        public FilterSoftwareModel808DA(string selectedPpu, Device device, ISinumerikDataProvider sinumerikDataProvider, IMotionControlAccessorProvider motionControlAccessorProvider) : base(selectedPpu)
        {
            _device = device;
            _sinumerikDataProvider = sinumerikDataProvider;
            _motionControlAccessorProvider = motionControlAccessorProvider;
            SelectedPpu = selectedPpu;
        }

        public ApplicationArea ApplicationArea { get; set; }

        /// <summary>
        /// Every AxisType value is included, so a new enum member is counted automatically.
        /// </summary>
        private IEnumerable<AxisType> AxisTypes => Enum.GetValues(typeof(AxisType)).Cast<AxisType>();

        public int ExternallyConnectedAxes =>
            _sinumerikDataProvider.ConnectedAxesCount(_device, AxisTypes, _motionControlAccessorProvider);

        public Layout Layout { get; set; }
        public MountingPosition MountingPosition { get; set; }
        public int RequiredAxes { get; set; }
        public bool ApplyDefaultSoftwareArticlesSelection { get; set; }

        public int TotalAxisCount
        {
            get
            {
                // Connected axes win whenever there are any. With 0 connected and RequiredAxes 3
                // the result is 3, while 5 connected gives 5 regardless of RequiredAxes.
                if (ExternallyConnectedAxes > 0)
                {
                    return ExternallyConnectedAxes;
                }

                return RequiredAxes;
            }
        }
    }
}
