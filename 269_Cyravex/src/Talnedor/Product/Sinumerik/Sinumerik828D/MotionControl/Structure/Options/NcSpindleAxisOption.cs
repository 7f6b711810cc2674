/*
 * Integer option for the NC spindle count, reading and writing AxesModel828D.NcSpindles within the
 * 0 to 999999 range from NcAxisOption. The header lists the wrapped device's maximum interpolation
 * axis count and the available count of NC axes and spindles. Connected-axis lookups use
 * AxisType.NcSpindleAxis.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class NcSpindleAxisOption : NcAxisOption
    {
        private readonly IPersistence _persistence;

        public NcSpindleAxisOption(IPersistence persistence,
                                  ILocalizationService localizationService,
                                  AxesModel828D model,
                                  Device device,
                                  AxisLimits axisLimits,
                                  bool enabled,
                                  ISinumerik828DDataProvider dataProvider) : base(localizationService, model, device, axisLimits, dataProvider)
        {
            _persistence = persistence;
            Enabled = enabled;
            // Placed after _persistence is assigned because both helpers dereference it. The
            // header keeps these values until a new option replaces this one.
            HeaderTextArgs = new object[] { GetMaxInterpolationAxisCount(), GetAvailableAxisCount() };
        }

        protected override AxisType AxisType => AxisType.NcSpindleAxis;
        protected override string DescriptionId => "NcInterpolationSpindle.Description";

        public override bool Enabled { get; }

        protected override string HeaderId => "Sinumerik.MotionControl.Sinumerik828D.NcInterpolationSpindle.Header";
        protected override object[] HeaderTextArgs { get; }

        protected override int GetValueFromModel()
        {
            return Model.NcSpindles;
        }

        protected override void SetValueToModel(int value)
        {
            Model.NcSpindles = value;
        }

        private int GetMaxInterpolationAxisCount()
        {
            // Same interpolation limit that the feed axis option shows.
            return _persistence.WrappedDevice.GetMaxInterpolationAxisCount();
        }

        private int GetAvailableAxisCount()
        {
            var availableAxes = _persistence.WrappedDevice.CalculateAvailableNcAxesAndSpindlesCount();
            // The pool is shared with the other NC axis options, and a negative value such as -5
            // is reported as 0.
            return (availableAxes < 0) ? 0 : availableAxes;
        }
    }
}
