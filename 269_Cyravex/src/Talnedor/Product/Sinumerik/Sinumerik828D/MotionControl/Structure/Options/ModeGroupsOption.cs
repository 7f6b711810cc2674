/*
 * Maps the mode group count of AxesModel828D to an integer option from 0 to int.MaxValue in steps
 * of 1. Two header arguments, the wrapped device's maximum mode group count and its available
 * count, are captured in the constructor. Enabled is whatever the caller passed.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal class ModeGroupsOption : IntegerOption
    {
        private readonly AxesModel828D _model;
        private readonly IPersistence _persistence;

        public ModeGroupsOption(IPersistence persistence,
                               ILocalizationService localizationService,
                               AxesModel828D model,
                               bool enabled) : base(localizationService)
        {
            _persistence = persistence;
            _model = model;
            // Both helpers use _persistence, so this line has to stay after its assignment. Later
            // changes on the device do not reach this header.
            HeaderTextArgs = new object[] { GetMax(), GetAvailable() };
            Enabled = enabled;
        }

        public override bool Enabled { get; }
        protected override string HeaderId => "Sinumerik.828D.MotionControl.ModeGroups.Header";
        protected override object[] HeaderTextArgs { get; }

        public override int Max => int.MaxValue;

        public override int Min => 0;

        public override int Step => 1;

        public override int Value
        {
            // The getter and setter touch only _model.ModeGroups, and no limit from the header is
            // enforced here.
            get => _model.ModeGroups;
            set => _model.ModeGroups = value;
        }

        public override bool ValueProvidedExternally => false;

        public override bool Visible => true;

        private int GetMax()
        {
            return _persistence.WrappedDevice.GetMaxModeGroupCount();
        }

        private int GetAvailable()
        {
            int available = _persistence.WrappedDevice.CalculateAvailableModeGroupsCount();
            return (available < 0) ? 0 : available;
        }
    }
}
