using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.FactoryClasses
{
    /// <summary>
    /// Provides the creation of infeed models for IEC and UL Norms here
    /// </summary>
    public class CircuitComponentCreator : ICircuitComponentCreator
    {
        /// <summary>
        /// Factory that builds and initialises infeed view models for IEC and UL projects.
        /// </summary>
        private readonly ICpdService m_CpdService;
        private readonly ICpdAssistant m_CpdAssistant;
        private readonly IPluginCommandFactory m_PluginCommandFactory;

        /// <summary>
        /// The services are stored as given and passed to every infeed created here.
        /// </summary>
        internal CircuitComponentCreator(ICpdService cpdService, ICpdAssistant cpdAssistant, IPluginCommandFactory pluginCommandFactory)
        {
            m_CpdService = cpdService;
            m_CpdAssistant = cpdAssistant;
            m_PluginCommandFactory = pluginCommandFactory;
        }

        /// <summary>
        /// Creates InfeedIecViewModel based on the passed parameters
        /// and returns it. Also this method initalize the viewModel created
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="infeedIecModel"></param>
        /// <param name="infeedHelper"></param>
        /// <param name="isFromMainCircuit"></param>
        /// <param name="reloadDisabler"> Disables methods to update the model/circuit visibility when creating the components.</param>
        /// <param name="callBackToRearrangeInfeedsOnNewLoadFeederCreation"></param>
        /// <returns></returns>
        public InfeedBaseViewModel GetIecInfeedViewModel(double left,
                                                         double top,
                                                         InfeedIecModel infeedIecModel,
                                                         IInfeedIecHelper infeedHelper,
                                                         bool isFromMainCircuit,
                                                         Disabler? reloadDisabler,
                                                         Action<InfeedIecViewModel, InfeedIecViewModel, IEnumerable<SingleLineDiagramBaseViewModel>, IGraph> callBackToRearrangeInfeedsOnNewLoadFeederCreation)
        {
            // The callback is set in the initializer, so it exists before InitInfeed runs.
            var infeedIecViewModel = new InfeedIecViewModel(left, top, infeedIecModel, m_CpdService, infeedHelper, isFromMainCircuit, m_PluginCommandFactory, m_CpdAssistant, reloadDisabler)
            {
                RearrangeInfeedsInMcvIec = callBackToRearrangeInfeedsOnNewLoadFeederCreation
            };
            // Returned only after InitInfeed, so callers always get an infeed that is already
            // initialised.
            infeedIecViewModel.InitInfeed();
            return infeedIecViewModel;
        }

        /// <summary>
        /// Creates InfeedUlViewModel based on the passed parameters
        /// and returns it. Also this method initalize the viewModel created
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="infeeModel"></param>
        /// <param name="infeedHelper"></param>
        /// <param name="isFromMainCircuit"></param>
        /// <param name="reloadDisabler"> Disables methods to update the model/circuit visibility when creating the components.</param>
        /// <param name="callBackToRearrangeInfeedsOnNewLoadFeederCreation"></param>
        /// <returns></returns>
        public InfeedBaseViewModel GetUlInfeedViewModel(double left,
                                                        double top,
                                                        InfeedUlModel infeeModel,
                                                        IInfeedUlHelper infeedHelper,
                                                        bool isFromMainCircuit,
                                                        Disabler? reloadDisabler,
                                                        Action<InfeedUlViewModel, InfeedUlViewModel, IEnumerable<SingleLineDiagramBaseViewModel>, IGraph> callBackToRearrangeInfeedsOnNewLoadFeederCreation)
        {

            // The variable name says Iec, but the object is the UL infeed with the UL rearrange
            // callback.
            var infeedIecViewModel = new InfeedUlViewModel(left, top, infeeModel, m_CpdService, infeedHelper, isFromMainCircuit, m_PluginCommandFactory, m_CpdAssistant, reloadDisabler)
            {
                RearrangeInfeedsInMcvUl = callBackToRearrangeInfeedsOnNewLoadFeederCreation
            };
            infeedIecViewModel.InitInfeed();
            return infeedIecViewModel;
        }

    }
}
