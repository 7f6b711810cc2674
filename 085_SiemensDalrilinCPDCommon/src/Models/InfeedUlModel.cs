namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin.Product.LoadFeeder;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;

    /// <summary>
    /// UL specific implementation of a cabinet infeed object.
    /// </summary>
    [DebuggerDisplay("{FullGroupPath} - LoadFeeders: {LoadFeeders.Count.ToString()}")]
    public class InfeedUlModel : InfeedBaseModel, IInfeedModel<IInfeedUl>
    {
        /// <summary>
        /// Gets the infeed load feeders.
        /// </summary>
        /// <value>
        /// Infeed attached to a load feeder.
        /// </value>
        public IEnumerable<LoadFeederUlModel> LoadFeeders => LoadFeederGroups.OfType<LoadFeederUlModel>();

        /// <inheritdoc />
        public IInfeedUl InfeedSettings { get; set; }

        /// <inheritdoc />
        public IMainSwitchUl MainSwitch { get; set; }

        /// <inheritdoc />
        public override ElectricalStandard Standard => ElectricalStandard.UL;
    }
}
