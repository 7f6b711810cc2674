namespace Siemens.Dalrilin.CPD.Common.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;

    /// <summary>
    /// IEC specific implementation of a cabinet infeed object.
    /// </summary>
    [DebuggerDisplay("{FullGroupPath} - LoadFeeders: {LoadFeeders.Count.ToString()}")]
    public class InfeedIecModel : InfeedBaseModel, IInfeedModel<IInfeedIec>
    {
        /// <summary>
        /// Gets the infeed load feeders.
        /// </summary>
        /// <value>
        /// Infeed attached to a load feeder.
        /// </value>
        public IEnumerable<LoadFeederIecModel> LoadFeeders => LoadFeederGroups.OfType<LoadFeederIecModel>();

        /// <inheritdoc />
        public IInfeedIec InfeedSettings { get; set; }

        /// <inheritdoc />
        public IMainSwitchIec MainSwitch { get; set; }

        /// <inheritdoc />
        public override ElectricalStandard Standard => ElectricalStandard.IEC;
    }
}
