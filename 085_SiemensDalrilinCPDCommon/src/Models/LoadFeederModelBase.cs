namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;

    /// <summary>
    /// Base for indexed load feeder.
    /// </summary>
    public abstract class LoadFeederModelBase : ILoadFeeder, IFeederGroup
    {
        /// <inheritdoc />
        public abstract ICpdFeeder Feeder { get; }

        /// <inheritdoc />
        public IReadOnlyGroup Group { get; set; }

        /// <inheritdoc />
        public string GroupName => Group?.GetName();

        /// <inheritdoc />
        public bool IsControlDeviceStatusOk { get; protected set; }

        /// <inheritdoc />
        public string LoadFeederName { get; protected set; }

        /// <inheritdoc />
        public bool IsUserDefinedLoad => IsUserdefinedLoad();

        /// <summary>
        /// Gets a value indicating whether a UserDefinedLoad is imported or not.
        /// </summary>
        protected abstract bool IsUserdefinedLoad();

        /// <inheritdoc />
        public abstract ICpdElectricalLoad ElectricalLoad { get; }
    }
}
