namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;

    /// <summary>
    /// IEC specific implementation of a load feeder.
    /// </summary>
    public class LoadFeederIecModel : LoadFeederModelBase
    {
        private readonly IFeederIec feeder;
        private readonly IElectricalLoadIec electricalLoad;

        /// <summary>
        /// Builds the load feeder from a group and load only. Feeder stays null and
        /// IsControlDeviceStatusOk stays false.
        /// </summary>
        public LoadFeederIecModel(IReadOnlyGroup group, IElectricalLoadIec electricalLoad)
        {
            Group = group;
            this.electricalLoad = electricalLoad;
            // With a null group, the name is null.
            LoadFeederName = group?.GetName();
        }

        /// <summary>
        /// The group and load are taken as given, not from the feeder, so they can differ from
        /// feeder.LoadFeederGroup and feeder.AssociatedLoad.
        /// </summary>
        public LoadFeederIecModel(
            IReadOnlyGroup @group,
            IElectricalLoadIec electricalLoad,
            IFeederIec feeder,
            bool isControlDeviceStatusOk)
        {
            Group = group;
            this.electricalLoad = electricalLoad;
            LoadFeederName = group?.GetName();
            IsControlDeviceStatusOk = isControlDeviceStatusOk;
            this.feeder = feeder;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFeederIecModel" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        public LoadFeederIecModel(IFeederIec feeder)
            : this(feeder, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFeederIecModel" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="loadFeederName">Name of the load feeder.</param>
        public LoadFeederIecModel(IFeederIec feeder, string loadFeederName)
            : this(feeder, loadFeederName, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFeederIecModel" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="loadFeederName">Name of the load feeder.</param>
        /// <param name="isControlDeviceStatusOk">Indicates whether the control device is valid or if any error has occured.</param>
        public LoadFeederIecModel(IFeederIec feeder, string loadFeederName, bool isControlDeviceStatusOk)
        {
            // The load and group are derived from the feeder. A null feeder leaves both null.
            this.feeder = feeder;
            LoadFeederName = loadFeederName;
            IsControlDeviceStatusOk = isControlDeviceStatusOk;
            electricalLoad = Feeder?.AssociatedLoad;
            Group = Feeder?.LoadFeederGroup;
        }

        /// <inheritdoc cref="ILoadFeeder" />
        public override IFeederIec Feeder => feeder;

        /// <inheritdoc cref="ILoadFeeder" />
        public override IElectricalLoadIec ElectricalLoad => electricalLoad;

        /// <inheritdoc />
        public bool IsPowerSupplyLoad => IsPowerSupply();

        /// <inheritdoc />
        public bool IsPowerSocket => IsPowerSocketLoad();

        /// <inheritdoc />
        public bool IsMotionControlledLoad => IsMotionControlled();

        /// <inheritdoc cref="LoadFeederModelBase" />
        protected override bool IsUserdefinedLoad()
        {
            // No electrical load means the feeder is not a user-defined load. The same false
            // fallback applies to the three load checks below.
            return ElectricalLoad?.IsUserDefinedLoad ?? false;
        }

        /// <summary>
        /// Is power supply
        /// </summary>
        /// <returns>True or false</returns>
        private bool IsPowerSupply()
        {
            return ElectricalLoad?.IsPowerSupplyLoad ?? false;
        }

        /// <summary>
        /// Is power socket load
        /// </summary>
        /// <returns>True or false</returns>
        private bool IsPowerSocketLoad()
        {
            return ElectricalLoad?.IsPowerSocketLoad ?? false;
        }

        /// <summary>
        /// Is motion controlled load
        /// </summary>
        /// <returns>True or false</returns>
        private bool IsMotionControlled()
        {
            return ElectricalLoad?.IsMotionControlledLoad ?? false;
        }
    }
}
