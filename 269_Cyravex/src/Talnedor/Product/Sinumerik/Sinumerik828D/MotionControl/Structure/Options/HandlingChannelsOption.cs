/*
 * Binds the 828D axes model's handling channel count to an integer option with range 0 to
 * int.MaxValue and step 1. The header text receives two numbers from the wrapped device: the
 * maximum and the currently available handling channels. Both are computed once in the
 * constructor, and Enabled is also fixed there.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class HandlingChannelsOption : IntegerOption
    {
        private readonly IPersistence _persistence;

        private readonly AxesModel828D _model;
        public HandlingChannelsOption(
                                    IPersistence persistence,
                                    ILocalizationService localizationService,
                                    AxesModel828D model,
                                    bool enabled) 
            : base(localizationService)
        {
            _persistence = persistence;
            _model = model;
            // This needs _persistence set on the line above. The header arguments are a snapshot
            // taken at construction and change only when a new option is built. A negative
            // available count such as -3 is shown as 0.
            HeaderTextArgs = new object[] { GetMax(), GetAvailable() };
            Enabled = enabled;
        }

        public override bool Enabled { get; }
        protected override string HeaderId => "Sinumerik.828D.MotionControl.HandlingChannels.Header";
        protected override object[] HeaderTextArgs { get; }

        public override int Max => int.MaxValue;

        public override int Min => 0;

        public override int Step => 1;

        public override int Value
        {
            // Reads and writes go directly to the model, with no check against the header's
            // maximum or available count.
            get => _model.HandlingChannels;
            set => _model.HandlingChannels = value;
        }

        public override bool ValueProvidedExternally => false;

        public override bool Visible => true;

        private int GetMax()
        {
            return _persistence.WrappedDevice.GetMaxHandlingChannelsCount();
        }

        private int GetAvailable()
        {
            int available = _persistence.WrappedDevice.CalculateAvailableHandlingChannelsCount();
            return (available < 0) ? 0 : available;
        }
    }
}
