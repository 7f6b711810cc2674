// Missing type of this part, written from its callers (UlSldComponentCreator): a UL feeder's fuse, as the IEC fuse
// view model is for IEC feeders.
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL
{
    /// <summary>
    /// The fuse of a UL feeder (or the semiconductor fuse of its soft starter) with its name and order numbers.
    /// </summary>
    internal class FuseUlViewModel : FuseViewModel
    {
        public FuseUlViewModel(double left, double top, IFeederUl feeder, ICpdService cpdService, bool showProperties = false)
            : this(left, top, feeder?.FuseDevice, cpdService, showProperties)
        {
        }

        public FuseUlViewModel(double left, double top, IFeederFuseDeviceProperties fuseDevice, ICpdService cpdService,
            bool showProperties = false)
            : base(left, top, cpdService, fuseDevice, showProperties)
        {
            FuseIcon = new FuseUlIcon();
            if (!m_ShowProperties)
            {
                return;
            }

            PropertyDeviceConfigured = m_FuseDevice?.Device != null;
            if (m_FuseDevice == null)
            {
                AddDisplayName("ProjectDeviceName_Fuse");
                return;
            }

            SetPropertiesToDisplay("ProjectDeviceName_Fuse");
            if (m_FuseDevice.OrderNumber != null)
            {
                AddProperty(m_FuseDevice.OrderCount > 1 ? $"{m_FuseDevice.OrderCount}x {m_FuseDevice.OrderNumber}" : m_FuseDevice.OrderNumber);
            }

            if (m_FuseDevice.FuseHolderOrderNumber != null)
            {
                AddProperty(m_FuseDevice.FuseHolderOrderNumber);
            }
        }
    }
}
