/*
 * Integer option for the number of NC auxiliary spindles, stored in
 * AxesModel828D.NcAuxiliarySpindles and capped at 999999 by NcAxisOption. Its header shows the
 * wrapped device's maximum positioning axis count next to the count of NC axes and spindles still
 * available. That same available count is also reported by the spindle, feed and position axis
 * options. Connected-axis lookups use AxisType.NcAuxiliarySpindleAxis.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class NcAuxiliarySpindleAxisOption : NcAxisOption
    {
        private readonly IPersistence _persistence;

        public NcAuxiliarySpindleAxisOption(IPersistence persistence,
                                           ILocalizationService localizationService,
                                           AxesModel828D model,
                                           Device device,
                                           AxisLimits axisLimits,
                                           bool enabled,
                                           ISinumerik828DDataProvider dataProvider) : base(localizationService, model, device, axisLimits, dataProvider)
        {
            _persistence = persistence;
            Enabled = enabled;
            // Computed after _persistence is set, because both helpers dereference it. The pair is
            // captured once and reused for the header.
            HeaderTextArgs = new object[] { GetMaxPositioningAxisCount(), GetAvailableAxisCount() };
        }

        protected override AxisType AxisType => AxisType.NcAuxiliarySpindleAxis;
        protected override string DescriptionId => "NcAuxiliarySpindle.Description";
        protected override string HeaderId => "Sinumerik.MotionControl.Sinumerik828D.NcAuxiliarySpindle.Header";
        protected override object[] HeaderTextArgs { get; }

        public override bool Enabled { get; }

        protected override int GetValueFromModel()
        {
            return Model.NcAuxiliarySpindles;
        }

        protected override void SetValueToModel(int value)
        {
            Model.NcAuxiliarySpindles = value;
        }

        private int GetMaxPositioningAxisCount()
        {
            // The maximum shown is the positioning-axis limit, the same figure the position axis
            // option uses.
            return _persistence.WrappedDevice.GetMaxPositioningAxisCount();
        }

        private int GetAvailableAxisCount()
        {
            var availableAxes = _persistence.WrappedDevice.CalculateAvailableNcAxesAndSpindlesCount();
            // A negative result such as -2 is shown as 0.
            return (availableAxes < 0) ? 0 : availableAxes;
        }
    }
}
