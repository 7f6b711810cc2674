/*
 * Holds the active UL feeder configurator and swaps it by load type. A soft-started motor load
 * gets a FeederUlSoftStarterConfigureViewModel. Every other case, including a missing feeder or
 * load, gets a FeederUlConfigureViewModel backed by a UlBaseDOlFilter. The args passed in are kept
 * and reused for each configurator; the old configurator is disposed before a new one is made, and
 * the new one is initialized before it becomes ActiveConfigurator.
 */
#pragma warning disable SA1402
#pragma warning restore SA1407

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.ViewModels
{
    using System.Linq;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederUl.ViewModels;
    using Siemens.Dalrilin.CPD.DeviceSelection;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.Common;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;

    /// <summary>
    /// The <see cref="FeederUlContainerViewModel"/> switches between other view models.
    /// </summary>
    public class FeederUlContainerViewModel : FeederContainerViewModel
    {
        private readonly FeederViewModelArgs m_Args;

        /// <summary>
        /// Null args reach the base as null Cpd and Cyravex.
        /// </summary>
        public FeederUlContainerViewModel(FeederViewModelArgs args)
            : base(args?.Cpd, args?.Cyravex)
        {
            m_Args = args;

            // The first configurator is chosen during construction.
            SetActiveConfigurator();
        }

        protected override void SetActiveConfigurator()
        {
            IFeederConfigureViewModel viewModel = null;

            DisposeActiveConfigurator();

            // A missing feeder or load makes LoadType null, which falls through to the
            // direct-on-line view model.
            IElectricalLoadUl electricalLoadUl = GetFeeder()?.AssociatedLoad;
            if (electricalLoadUl?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                viewModel = GetViewModelMotorSoftStarter();
            }
            else
            {
                viewModel = GetViewModelMotorDirectOnline();
            }

            InitViewModel(viewModel);
            ActiveConfigurator = viewModel;
        }

        private IFeederConfigureViewModel GetViewModelMotorDirectOnline()
        {
            UlBaseDOlFilter ulBaseDOlFilter = new UlBaseDOlFilter(Services.Backend);
            return new FeederUlConfigureViewModel(m_Args, ulBaseDOlFilter);
        }

        private IFeederConfigureViewModel GetViewModelMotorSoftStarter()
        {
            return new FeederUlSoftStarterConfigureViewModel(m_Args);
        }

        private IFeederUl GetFeeder()
        {
            IReadOnlyGroup feederCableCircuitGroup = m_Args?.Cyravex.ControlDeviceGroup?.GetParent();         // Control device group is a sub-group of the feeder group containing cable circuit and other stuff. We need the feeder group
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl = m_Args?.Cpd.Ul.MainCircuitEnvironment;
            // Only the first feeder under the parent group is used; without a main circuit
            // environment the result is null.
            return mainCircuitEnvironmentUl?.GetFeeders(feederCableCircuitGroup).FirstOrDefault();
        }

        private static void InitViewModel(IFeederConfigureViewModel newConfigurator)
        {
            newConfigurator?.Initialize();
        }

        /// <summary>
        /// A null configurator, or one that does not implement IDisposable, is left as it is.
        /// </summary>
        private void DisposeActiveConfigurator()
        {
            (ActiveConfigurator as System.IDisposable)?.Dispose();
        }
    }
}
