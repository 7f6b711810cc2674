/*
 * Picks and hosts the configuration view model for an IEC feeder, based on the load type of the
 * feeder's associated load. SetActiveConfigurator disposes the current configurator and looks up
 * the feeder through the args. It then builds the matching configurator, initializes it and only
 * after that publishes it as ActiveConfigurator.
 */
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.ViewModels;
using Siemens.Dalrilin.CPD.SLD;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    public class FeederIecContainerViewModel : FeederContainerViewModel
    {
        private readonly FeederViewModelArgs m_Args;

        public FeederIecContainerViewModel(FeederViewModelArgs args)
            : base(args?.Cpd, args?.Cyravex)
        {
            // m_Args must be set before SetActiveConfigurator runs, because GetFeeder and every
            // configurator constructor read it.
            m_Args = args;
            SetActiveConfigurator();
        }
        
        protected override void SetActiveConfigurator()
        {
            IFeederConfigureViewModel newConfigurator = null;
            // The previous configurator is disposed even when the new load type yields no
            // configurator.
            DisposeActiveConfigurator();

            // A load type not listed here, or a missing feeder or load, leaves newConfigurator
            // null, so ActiveConfigurator becomes null.
            switch (GetFeeder()?.AssociatedLoad?.LoadType)
            {
                case CpdElectricalLoadType.MotorDirectlySwitched:
                        newConfigurator = GetViewModelMotorDirectOnline();
                        break;
                case CpdElectricalLoadType.UserDefinedLoad:
                        newConfigurator = new FeederIecUserDefinedConfigureViewModel(m_Args);
                        break;
                    case CpdElectricalLoadType.MotorSoftStarted:
                        newConfigurator = new FeederIecSoftStarterConfigureViewModel(m_Args);
                        break;
                    case CpdElectricalLoadType.PowerSupply:
                        newConfigurator = new FeederIecPowerSupplyConfigureViewModel(m_Args);
                        break;
                    case CpdElectricalLoadType.PowerSocket:
                        newConfigurator = new FeederIecPowerSocketConfigureViewModel(m_Args);
                        break;
                    case CpdElectricalLoadType.MotorSinamicsControlled:
                        newConfigurator = new FeederIecSinamicsConfigureViewModel(m_Args);
                        break;
                
            }

            // Initialize runs before the assignment, so anything that reads ActiveConfigurator
            // gets an initialized instance; InitViewModel skips null.
            InitViewModel(newConfigurator);
            ActiveConfigurator = newConfigurator;
        }

        IFeederConfigureViewModel GetViewModelMotorDirectOnline()
        {
            var filter = new IecBaseDOlFilter(Services.Backend);
            return new FeederIecMotorDirectOnlineConfigureViewModel(m_Args, filter);
        }
        
        IFeederIec GetFeeder()
        {
            // The feeder is looked up by the parent of the control device group, and only the
            // first feeder returned is used.
            var configurationGroup = m_Args?.Cyravex.ControlDeviceGroup?.GetParent();
            return m_Args?.Cpd.Iec.MainCircuitEnvironment?.GetFeeders(configurationGroup).FirstOrDefault();
        }

        static void InitViewModel(IFeederConfigureViewModel newConfigurator)
        {
            newConfigurator?.Initialize();
        }
        
        void DisposeActiveConfigurator()
        {
            ActiveConfigurator?.Dispose();
        }
    }
}
