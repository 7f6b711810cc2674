using Siemens.Dalrilin.CPD.Common;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.DeviceSelection;
using System.ComponentModel;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using Phase = Siemens.Dalrilin.CPD.Common.Phase;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    /// <summary>
    /// Represents a VFD option.
    /// </summary>
    public interface IVfdOption
    {
        /// <summary>
        /// Gets the frequency converter.
        /// </summary>
        /// <value>
        /// The frequency converter.
        /// </value>
        ILineSideDevice FrequencyConverter { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        string DisplayName { get; }
    }
}
