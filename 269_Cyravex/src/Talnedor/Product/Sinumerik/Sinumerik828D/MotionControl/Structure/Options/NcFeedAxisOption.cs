/*
 * Integer option for the NC feed axis count, bound to AxesModel828D.NcFeedAxes with the 0 to
 * 999999 range inherited from NcAxisOption. The header pairs the wrapped device's maximum
 * interpolation axis count with the shared available count of NC axes and spindles. Connected-axis
 * lookups use AxisType.FeedAxis.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class NcFeedAxisOption : NcAxisOption
    {
        private readonly IPersistence _persistence;

        public NcFeedAxisOption(IPersistence persistence,
                               ILocalizationService localizationService,
                               AxesModel828D model,
                               Device device,
                               AxisLimits axisLimits,
                               bool enabled,
                               ISinumerik828DDataProvider dataProvider) : base(localizationService, model, device, axisLimits, dataProvider)
        {
            _persistence = persistence;
            Enabled = enabled;
            // Order matters here: _persistence must be assigned first, since both helpers read it.
            // The values stay fixed for the life of this instance.
            HeaderTextArgs = new object[] { GetMaxInterpolationAxisCount(), GetAvailableAxisCount() };
        }

        protected override AxisType AxisType => AxisType.FeedAxis;
        protected override string DescriptionId => "NcInterpolationAxis.Description";
        protected override string HeaderId => "Sinumerik.MotionControl.Sinumerik828D.NcInterpolationAxis.Header";
        protected override object[] HeaderTextArgs { get; }

        public override bool Enabled { get; }

        protected override int GetValueFromModel()
        {
            return Model.NcFeedAxes;
        }

        protected override void SetValueToModel(int value)
        {
            Model.NcFeedAxes = value;
        }

        private int GetMaxInterpolationAxisCount()
        {
            // Uses the interpolation-axis limit, which the spindle option shares, rather than the
            // positioning limit.
            return _persistence.WrappedDevice.GetMaxInterpolationAxisCount();
        }

        private int GetAvailableAxisCount()
        {
            var availableAxes = _persistence.WrappedDevice.CalculateAvailableNcAxesAndSpindlesCount();
            // The available count is floored at zero, so -4 appears as 0.
            return (availableAxes < 0) ? 0 : availableAxes;
        }
    }
}
