using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System;
using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels
{
    /// <summary>
    /// Represents a view model for configuring electrical loads.
    /// </summary>
    public interface IElectricalLoadConfigureViewModel :
        INotifyPropertyChanged,
        IDisposable,
        IChangeTrackingListener
    {
        /// <summary>
        /// The interface exposes the device read-only and offers no setter for it.
        /// </summary>
        IReadOnlyDevice Device { get; }
        IParamterizedCpdPluginCommand SaveCommand { get; }

        void Update();
    }
}
