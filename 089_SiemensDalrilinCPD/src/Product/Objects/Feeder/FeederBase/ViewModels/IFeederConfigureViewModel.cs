using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels
{
    /// <summary>
    /// Represents a view model for configuring a feeder.
    /// </summary>
    public interface IFeederConfigureViewModel :
        IChangeTrackingListener,
        IStatusUpdateListener,
        IDisposable
    {
        /// <summary>
        /// Gets the feeder associated with the view model.
        /// </summary>
        ICpdFeeder Feeder { get; }

        /// <summary>
        /// Initialize and Update take no arguments, so both work from the Feeder this view model
        /// holds.
        /// </summary>
        void Initialize();

        void Update();
    }
}
