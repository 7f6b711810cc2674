using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.SLD.Interfaces
{
    /// <summary>
    /// Defines the circuit component view model.
    /// </summary>
    public interface ICircuitComponentCreator
    {
        /// <summary>
        /// Gets the Iec Infeed Component in the Main Circuit View.
        /// </summary>
        /// <param name="left">The Left.</param>
        /// <param name="top">The Top.</param>
        /// <param name="infeedIecModel">The Infeed Iec Model.</param>
        /// <param name="infeedHelper">The Infeed Iec Helper.</param>
        /// <param name="isFromMainCircuit">Whether its from main circuit.</param>
        /// <param name="reloadDisabler">Reload Disabler.</param>
        /// <param name="callBackToRearrangeInfeedsOnNewLoadFeederCreation">Call back method to rearrange infeed on new load feeder creation.</param>
        /// <returns>InfeedBaseViewModel.</returns>
        InfeedBaseViewModel GetIecInfeedViewModel(double left, double top, InfeedIecModel infeedIecModel, IInfeedIecHelper infeedHelper,
            bool isFromMainCircuit, Disabler reloadDisabler, Action<InfeedIecViewModel, InfeedIecViewModel, IEnumerable<SingleLineDiagramBaseViewModel>, IGraph> callBackToRearrangeInfeedsOnNewLoadFeederCreation);

        /// <summary>
        /// Gets the Ul Infeed Component in the Main Circuit View.
        /// </summary>
        /// <param name="left">The Left.</param>
        /// <param name="top">The Top.</param>
        /// <param name="infeeModel">The Infeed Model.</param>
        /// <param name="infeedHelper">The Infeed Helper.</param>
        /// <param name="isFromMainCircuit">Whether its from main circuit.</param>
        /// <param name="reloadDisabler">Reload Disabler.</param>
        /// <param name="callBackToRearrangeInfeedsOnNewLoadFeederCreation">Call back method to rearrange infeed on new load feeder creation.</param>
        /// <returns>InfeedBaseViewModel.</returns>
        InfeedBaseViewModel GetUlInfeedViewModel(double left, double top, InfeedUlModel infeeModel, IInfeedUlHelper infeedHelper, bool isFromMainCircuit, Disabler reloadDisabler,
            Action<InfeedUlViewModel, InfeedUlViewModel, IEnumerable<SingleLineDiagramBaseViewModel>, IGraph> callBackToRearrangeInfeedsOnNewLoadFeederCreation);
    }
}
