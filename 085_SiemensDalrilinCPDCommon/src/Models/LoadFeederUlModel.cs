namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;

    /// <summary>
    /// UL specific implementation of a load feeder.
    /// </summary>
    public class LoadFeederUlModel : LoadFeederModelBase
    {
        private readonly IFeederUl feeder;
        private readonly IElectricalLoadUl electricalLoad;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFeederUlModel" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        public LoadFeederUlModel(IFeederUl feeder)
            : this(feeder, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFeederUlModel" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="loadFeederName">Name of the load feeder.</param>
        public LoadFeederUlModel(IFeederUl feeder, string loadFeederName)
            : this(feeder, loadFeederName, true)
        {
        }

        /// <summary>
        /// Group-and-load constructor. Feeder stays null and IsControlDeviceStatusOk stays false,
        /// unlike the feeder constructors, which default it to true.
        /// </summary>
        public LoadFeederUlModel(IReadOnlyGroup group, IElectricalLoadUl electricalLoad)
        {
            Group = group;
            this.electricalLoad = electricalLoad;
            LoadFeederName = group?.GetName();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadFeederUlModel" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="loadFeederName">Name of the load feeder.</param>
        /// <param name="isControlDeviceStatusOk">Indicates whether the control device is valid or if any error has occured.</param>
        public LoadFeederUlModel(IFeederUl feeder, string loadFeederName, bool isControlDeviceStatusOk)
        {
            this.feeder = feeder;
            LoadFeederName = loadFeederName;
            IsControlDeviceStatusOk = isControlDeviceStatusOk;
            // The load and group come from the feeder, so a null feeder leaves both null.
            electricalLoad = feeder?.AssociatedLoad;
            Group = Feeder?.LoadFeederGroup;
        }

        /// <inheritdoc cref="ILoadFeeder" />
        public override IFeederUl Feeder => feeder;

        /// <inheritdoc cref="ILoadFeeder" />
        public override IElectricalLoadUl ElectricalLoad => electricalLoad;

        /// <inheritdoc cref="LoadFeederModelBase" />
        protected override bool IsUserdefinedLoad()
        {
            // A missing load is reported as not user-defined.
            return ElectricalLoad?.IsUserDefinedLoad ?? false;
        }
    }
}
