/*
 * Builds fuse elements for IEC starters on top of the shared fuse base, which stores the fuse
 * device and sets the default size, position and centred connection points. One constructor draws
 * a circuit-breaker fuse and the other a semiconductor fuse. Each picks an icon from the fuse
 * order count or the holder order number, and parallel sets widen the element and shift it left.
 * When properties are shown, the device counts as configured only if it has a device object, which
 * also enables the base class's navigate command.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel for fuses on IEC starters.
    /// </summary>
    internal class FuseIecViewModel : FuseViewModel
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FuseIecViewModel"/> class.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="top">Top</param>
        /// <param name="feeder">Feeder</param>
        /// <param name="cpdService">interface ot the CPD service</param>
        /// <param name="showProperties">If true, the properties from the IFeeder is taken. </param>
        public FuseIecViewModel(double left, double top, IFeederIec feeder, ICpdService cpdService, bool showProperties = false)
            : base(left, top, cpdService, feeder?.FuseDevice, showProperties)
        {
            // Runs after the base constructor, so Height is already the default fuse height when
            // the output point is computed.
            FuseIcon = GetCircuitBreakerFusedIcon(left, top);

            if (m_ShowProperties)
            {
                PropertyDeviceConfigured = m_FuseDevice?.Device != null;
                SetPropertiesToDisplay();
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FuseIecViewModel"/> class.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="top">Top</param>
        /// <param name="fuseDeviceProperties">Fuse properties</param>
        /// <param name="cpdService">interface ot the CPD service</param>
        /// <param name="showProperties">If true, the properties from the IFeeder is taken. </param>
        public FuseIecViewModel(double left, double top, IFeederFuseDeviceProperties fuseDeviceProperties, ICpdService cpdService, bool showProperties = false)
            : base(left, top, cpdService, fuseDeviceProperties, showProperties)
        {
            // Replaces the base class's circuit-breaker automation ids with the semiconductor-fuse
            // ones.
            AutomationIdProperties = "SemiConductorFuseProperties";
            AutomationIdSymbol = "SemiConductorFuse";
            FuseIcon = GetSemiCondutorFusedIcon(left);

            if (m_ShowProperties)
            {
                PropertyDeviceConfigured = m_FuseDevice?.Device != null;
                SetPropertiesToDisplay();
            }
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Sets the properties to Display.
        /// </summary>
        public void SetPropertiesToDisplay()
        {
            // Without a fuse device only one name line is added, taken from the localized default
            // text. Otherwise the base method adds the name and type/current line, followed by the
            // fuse and holder order numbers.
            if (m_FuseDevice == null)
            {
                AddDisplayName("ProjectDeviceName_3NAFuse");
            }
            else
            {
                SetPropertiesToDisplay("ProjectDeviceName_3NAFuse");
                AddFuseProperties();
                AddFuseHolderProperties();
            }
        }

        #endregion Public Methods

        #region Private Methods

        private UIElement GetCircuitBreakerFusedIcon(double left, double top)
        {
            // Computed from the original left argument, so after a parallel set shifts Left, the
            // output stays under the original column, Const_Ten below the bottom edge.
            var outputPoint = new Point(left + (SldConstants.CircuitBreakerWidth / Constants.Const_Two), top + Height + Constants.Const_Ten);
            // OrderCount 6 or 9 selects a two- or three-wide parallel icon; any other count, or a
            // null fuse device, goes on to the holder-based choice.
            switch (m_FuseDevice?.OrderCount)
            {
                case 6:
                    SetWidth(SldConstants.FuseWidth2InParallel);
                    SetLeft(left - SldConstants.OverloadRelayWidth);
                    ConnectionPointOutput = outputPoint;
                    return new Fuses3Kf2ParallelIcon();

                case 9:
                    SetWidth(SldConstants.FuseWidth3InParallel);
                    SetLeft(left - SldConstants.CircuitBreakerWidth);
                    ConnectionPointOutput = outputPoint;
                    return new Fuses3Kf3ParallelIcon();
            }

            return GetFusedIcon(left, top);
        }

        private UIElement GetFusedIcon(double left, double top)
        {
            // Chooses by the first three characters of the holder order number, so a shorter
            // non-null number makes Substring throw; a null device or holder number selects the
            // default icon.
            switch (m_FuseDevice?.FuseHolderOrderNumber?.Substring(0, 3))
            {
                case "3NP":
                    return new CircuitBreakerFused3NpIcon();

                case "3KF":
                    ConnectionPointOutput = new Point(left + (SldConstants.CircuitBreakerWidth / Constants.Const_Two), top + Height + Constants.Const_Ten);
                    return new CircuitBreakerFused3KfIcon();

                default:
                    return new CircuitBreakerFusedIcon();
            }
        }

        private UIElement GetSemiCondutorFusedIcon(double left)
        {
            // Same count rules as the circuit-breaker path, but the output point is not moved and
            // stays where the base class put it.
            switch (m_FuseDevice?.OrderCount)
            {
                case 6:
                    SetWidth(SldConstants.FuseWidth2InParallel);
                    SetLeft(left - SldConstants.OverloadRelayWidth);
                    return new Fuse3Na2ParallelIcon();

                case 9:
                    SetWidth(SldConstants.FuseWidth3InParallel);
                    SetLeft(left - SldConstants.CircuitBreakerWidth);
                    return new Fuse3Na3ParallelIcon();
            }

            return new CircuitBreakerFusedIcon();
        }

        private void SetWidth(double width)
        {
            Width = width;
        }

        private void SetLeft(double left)
        {
            Left = left;
        }

        private void AddFuseProperties()
        {
            var orderNumber = m_FuseDevice?.OrderNumber;
            // A count above one prefixes the number, so a count of 3 with number ABC gives "3x
            // ABC"; a count of 1 or null gives the number alone.
            if (orderNumber != null)
                AddProperty(m_FuseDevice?.OrderCount > 1 ? $"{m_FuseDevice.OrderCount}x {orderNumber}" : orderNumber);
        }

        private void AddFuseHolderProperties()
        {
            var orderNumber = m_FuseDevice?.FuseHolderOrderNumber;
            // Applies the same prefix rule using the holder's own article count.
            if (orderNumber != null)
                AddProperty(m_FuseDevice?.FuseHolderArticleOrderCount > 1 ? $"{m_FuseDevice.FuseHolderArticleOrderCount}x {orderNumber}" : orderNumber);
        }

        #endregion Private methods
    }
}
