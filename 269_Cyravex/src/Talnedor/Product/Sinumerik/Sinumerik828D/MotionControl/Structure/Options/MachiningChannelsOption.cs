/*
 * Presents the machining channel count of the shared AxesModel828D as an integer option stepping
 * by 1 from 0 up to int.MaxValue. Its header shows the wrapped device's maximum and available
 * machining channels, both read once when the option is built. Its enabled state comes from the
 * caller.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class MachiningChannelsOption : IntegerOption
    {
        private readonly AxesModel828D _model;
        private readonly IPersistence _persistence;

        public MachiningChannelsOption(IPersistence persistence,
                                      ILocalizationService localizationService,
                                      AxesModel828D model,
                                      bool enabled) : base(localizationService)
        {
            _persistence = persistence;
            _model = model;
            // Runs after _persistence is assigned, since both helpers read it. The values are not
            // refreshed later, so a header that has gone stale needs a new instance.
            HeaderTextArgs = new object[] { GetMax(), GetAvailable() };
            Enabled = enabled;
        }

        public override bool Enabled { get; }
        protected override string HeaderId => "Sinumerik.828D.MotionControl.MachiningChannels.Header";
        protected override object[] HeaderTextArgs { get; }

        public override int Max => int.MaxValue;

        public override int Min => 0;

        public override int Step => 1;

        public override int Value
        {
            get => _model.MachiningChannels;
            set => _model.MachiningChannels = value;
        }

        public override bool ValueProvidedExternally => false;

        public override bool Visible => true;

        private int GetMax()
        {
            return _persistence.WrappedDevice.GetMaxMachiningChannelsCount();
        }

        private int GetAvailable()
        {
            // Clamps a negative remaining count to zero, so -1 is displayed as 0, while the
            // maximum is passed through unchanged.
            int available = _persistence.WrappedDevice.CalculateAvailableMachiningChannelsCount();
            return (available < 0) ? 0 : available;
        }
    }
}
