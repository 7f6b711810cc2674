/*
 * Abstract base for integer options that count axes of one AxisType on a device. It fixes Min at 0
 * and Step at 1 and does not set Max. Value is routed through GetValueFromModel and
 * SetValueToModel, so each subclass binds to its own field of the shared AxesModel828D.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal abstract class AxisOption : IntegerOption
    {
        private readonly ISinumerik828DDataProvider _dataProvider;

        protected AxisOption(ILocalizationService localizationService,
                             AxesModel828D model,
                             Device device,
                             ISinumerik828DDataProvider dataProvider,
                             AxisLimits axisLimits) : base(localizationService)
        {
            Limits = axisLimits;
            Model = model;
            Device = device;
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// Asked of the data provider on every access rather than cached, using the subclass's
        /// AxisType.
        /// </summary>
        public int ConnectedAxisCount => _dataProvider.ConnectedAxisCount(Device, AxisType);
        protected Device Device { get; }

        public override bool Enabled => true;

        protected AxisLimits Limits { get; }

        public override int Min => 0;

        protected AxesModel828D Model { get; }

        public override int Step => 1;

        public override int Value
        {
            get => GetValueFromModel();
            set => SetValueToModel(value);
        }

        /// <summary>
        /// Any connected axis of this type, for example a count of 1, makes this true; a count of 0
        /// makes it false.
        /// </summary>
        public override bool ValueProvidedExternally => ConnectedAxisCount > 0;

        public override bool Visible => true;

        protected abstract AxisType AxisType { get; }

        protected abstract int GetValueFromModel();
        protected abstract void SetValueToModel(int value);
    }
}
