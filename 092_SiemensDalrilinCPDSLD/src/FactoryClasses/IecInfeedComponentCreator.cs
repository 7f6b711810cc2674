using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.SLD.FactoryClasses
{
    /// <summary>
    /// Implements creational methods for IEC infeed components.
    /// </summary>
    public class IecInfeedComponentCreator: IIecInfeedComponentCreator, IInfeedComponentCreator
    {
        /// <summary>
        /// Builds the IEC diagram elements for the one infeed model given at construction.
        /// </summary>
        private readonly ICpdService m_CpdService;
        private readonly InfeedIecModel m_InfeedModel;

        internal IecInfeedComponentCreator(ICpdService cpdService, InfeedIecModel infeedModel)
        {
            m_CpdService = cpdService;
            m_InfeedModel = infeedModel;
        }

        /// <summary>
        /// Creates InfeedSourceIecViewModel with the offered parameters.
        /// </summary>
        /// <returns></returns>
        public SldViewModelBase GetInfeedSourceViewModel(double left, double top, bool isFromMainCircuitModule)
        {
            // Position is set after the constructor runs, so the constructor cannot use left and
            // top.
            return new InfeedSourceIecViewModel(m_InfeedModel, m_CpdService, isFromMainCircuitModule)
            {
                Left = left,
                Top = top,
            };
        }

        /// <summary>
        /// Creates MainSwitchIecCircuitBreakerViewModel with the offered parameters.
        /// </summary>
        /// <returns></returns> 
        public SldViewModelBase GetMainSwitchCircuitBreaker(double left, double top, IReadOnlyDevice device, bool isFromMcv = false)
        {
            // With a null infeed model, null is passed as the main switch instead of throwing.
            return new MainSwitchIecCircuitBreakerViewModel(left, top, m_InfeedModel?.MainSwitch, m_CpdService)
            {
                NavigateCommand = new DelegateCommand(() =>
                    {
                        // From the main circuit view this navigates to the model's main switch and
                        // ignores the device argument.
                        if (isFromMcv)
                        {
                            m_CpdService?.Navigator.Navigate(m_InfeedModel?.MainSwitch);
                            return;
                        }

                        // device can be null in case of reset
                        if (device?.Id != null)
                        {
                            m_CpdService?.Navigator.Navigate(device.Id);
                        }
                    }),
                PropertyDeviceConfigured = true,
            };
        }

        /// <summary>
        /// Builds the add element that opens the add-feeder dialog via the given action.
        /// </summary>
        public SldViewModelBase GetAddViewModel(double left, double top, Action showAddFeederDialogAction)
        {
            return new AddViewModel(left, top, showAddFeederDialogAction);
        }

        /// <summary>
        /// Gets the IEC single line diagram viewmodel.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="loadFeederModel">The load feeder model.</param>
        /// <param name="showProperties">if set to <c>true</c> [show properties].</param>
        /// <param name="showInsideOutsideText">if set to <c>true</c> shows inside outside property.</param>
        /// <returns></returns>
        public SingleLineDiagramBaseViewModel GetSingleLineDiagramUserLoadIecViewModel(double left,
                                                                                            double top,
                                                                                            LoadFeederIecModel loadFeederModel, 
                                                                                            bool showProperties,
                                                                                            bool showInsideOutsideText,
                                                                                            InfeedIecViewModel parentInfeed)
        {
            // The parent infeed is set after construction, so the constructor cannot see it.
            return new SingleLineDiagramUserLoadIecViewModel(loadFeederModel, m_CpdService, showProperties,showInsideOutsideText)
            {
                Left = left,
                Top = top,
                ParentInfeedViewModel =  parentInfeed,
            };
        }

        /// <summary>
        /// Gets the single line diagram iec view model.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="loadFeederIecModel">The load feeder iec model.</param>
        /// <param name="sldVisibilityInputs">The visibility inputs of the diagram.</param>
        /// <param name="cpdAssistant">The assistant service.</param>
        /// <param name="parentInfeed">reference to parent InfeedIecViewModel</param>
        /// <returns>returns SingleLineDiagramIecViewModel</returns>
        public SingleLineDiagramBaseViewModel GetSingleLineDiagramIecViewModel(double left, double top, LoadFeederIecModel loadFeederIecModel, ISldVisibilityInputs sldVisibilityInputs, ICpdAssistant cpdAssistant, InfeedIecViewModel parentInfeed)
        {
            return new SingleLineDiagramIecViewModel(loadFeederIecModel, m_CpdService, sldVisibilityInputs, cpdAssistant)
            {
                Left = left,
                Top = top,
                ParentInfeedViewModel = parentInfeed,
            };
        }

        /// <summary>
        /// Gets the compact single line diagram iec view model.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="loadFeederModel">The load feeder model.</param>
        /// <param name="showProperties">if set to <c>true</c> [show properties].</param>
        /// <param name="isFirstRow">if set to <c>true</c> [is first row].</param>
        /// <param name="parentInfeed">reference to parent infeed</param>
        /// <returns>returns CompactSldBaseViewModel</returns>
        public CompactSldBaseViewModel GetCompactSingleLineDiagramIecViewModel(double left, double top, LoadFeederIecModel loadFeederModel, bool showProperties, CompactInfeedIecViewModel parentInfeed, bool isFirstRow)
        {
            // This overload sets ParentInfeedVm; the load-group overload sets no parent.
            return new CompactSingleLineDiagramIecViewModel(loadFeederModel, m_CpdService, showProperties, isFirstRow)
            {
                Left = left,
                Top = top,
                ParentInfeedVm = parentInfeed,
            };
        }

        /// <summary>
        /// Gets the load group compact single line diagram iec view model.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="loadFeederModel">The load feeder model.</param>
        /// <param name="showProperties">if set to <c>true</c> [show properties].</param>
        /// <param name="isFirstRow">if set to <c>true</c> [is first row].</param>
        /// <returns>returns CompactSldBaseViewModel</returns>
        public CompactSldBaseViewModel GetCompactSingleLineDiagramIecViewModel(double left, double top, LoadGroupIecModel loadFeederModel, bool showProperties, bool isFirstRow, IInfeedIecHelper infeedIecHelper)
        {
            return new CompactLoadGroupSldViewModel(loadFeederModel, m_CpdService, infeedIecHelper, showProperties)
            {
                Left = left,
                Top = top
            };
        }

        /// <summary>
        /// Gets the Infeed datatable viewmodel.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="loadFeederModels">List of feederModel</param>
        /// <returns>returns SldViewModelBase</returns>
        public SldViewModelBase GetInfeedDataTableViewModel(double left, double top, IList<IFeederGroup> loadFeederModels)
        {
            // Only Top is set, so Left keeps its default and the left argument goes unused.
            return new InfeedTableIecViewModel(loadFeederModels, m_CpdService)
            { 
                Top = top
            };

        }
    }
}
