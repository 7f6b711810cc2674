using System;
using System.ComponentModel;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    /// <summary>
    /// Represents the view model for VFD selection.
    /// </summary>
    public interface IVfdSelectionViewModel : INotifyDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Gets the current culture of the VFD selection view model.
        /// </summary>
        CultureInfo CurrentCulture { get; }

        /// <summary>
        /// Gets the selected phase.
        /// </summary>
        Phase SelectedPhase { get; }

        /// <summary>
        /// Gets a value indicating whether the phase is single.
        /// </summary>
        bool IsSinglePhase { get; }

        /// <summary>
        /// Gets the rated power of the VFD.
        /// </summary>
        double RatedPowerVFD { get; }

        /// <summary>
        /// Gets the line-side current of the VFD.
        /// </summary>
        double LineSideCurrentVFD { get; }

        /// <summary>
        /// Gets or sets the selected specific entry.
        /// </summary>
        public SinamicsTableEntry SelectedSpecificEntry { get; set; }

        /// <summary>
        /// Uses plain EventArgs, so no values arrive with the event. Handlers read the phase, power
        /// and current from the view model itself.
        /// </summary>
        event EventHandler VfdChanged;
    }

}
