/*
 * Builds ManuallyDefinedVfd drives from the electrical loads of one graph. A load counts only if
 * it is a Sinamics-controlled motor whose first line-side logical connection points back to its
 * own device, and its group has an infeed and a feeder. Drives are built fresh on each lookup and
 * are not cached. The Raise methods fire this provider's events with the provider itself as
 * sender.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad
{
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Logger;

    using Cyravex.Plugin;

    using Siemens.CPD.LineSideDevices;


    /// <summary>
    /// Provides information about manually defined vector frequency converters.
    /// </summary>
    public class ManuallyDefinedVfdDeviceProvider : IFrequencyConverterDeviceProvider
    {
        private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
        private readonly IReadOnlyGraph m_Graph;

        public ManuallyDefinedVfdDeviceProvider(ICpdMainCircuitEnvironments mainCircuitEnvironments, IReadOnlyGraph graph)
        {
            m_MainCircuitEnvironments = mainCircuitEnvironments;
            m_Graph = graph;
        }

        public event EventHandler<LinesideEventArgs>? LineSideDeviceChanged;

        public event EventHandler<LinesideEventArgs>? LineSideDeviceRemoved;

        public string Source { get; } = "Manual";

        /// <inheritdoc/>
        public bool CanCreateLineSideDevice { get; }

        /// <summary>
        /// Scans every load of the graph for a matching DeviceId. It returns null if none matches
        /// or if that load does not qualify as a drive.
        /// </summary>
        public ILineSideDevice GetLineSideDevice(string id)
        {
            var load = m_MainCircuitEnvironments.GetElectricalLoads(m_Graph).FirstOrDefault(load => load.DeviceId == id);
            return GetVfdFromLoad(load);
        }

        /// <summary>
        /// Gets an <see cref="IEnumerable{T}"/> with all the drive devices supported.
        /// </summary>
        public IEnumerable<ILineSideDevice> GetLineSideDevices()
        {
            // The method is an iterator, so the loads are read and new drive objects are built
            // again on each enumeration.
            var allLoads = m_MainCircuitEnvironments.GetElectricalLoads(m_Graph);
            foreach (var load in allLoads)
            {
                var vfd = GetVfdFromLoad(load);
                if (vfd != null)
                {
                    yield return vfd;
                }
            }
        }

        public void RaiseLineSideDeviceChanged(LinesideEventArgs linesideEventArgs)
        {
            LineSideDeviceChanged?.Invoke(this, linesideEventArgs);
        }

        public void RaiseLineSideDeviceRemoved(LinesideEventArgs linesideEventArgs)
        {
            LineSideDeviceRemoved?.Invoke(this, linesideEventArgs);
        }

        public IReadOnlyAccessor CreateLineSideDevice(IGraph graph)
        {
            throw new NotSupportedException();
        }

        private ManuallyDefinedVfd GetVfdFromLoad(ICpdElectricalLoad load)
        {
            //get the drive from the load
            if (load == null || load.LoadType != CpdElectricalLoadType.MotorSinamicsControlled)
            {
                return null;
            }

            // Only the first logical connection on the line-side connection id is checked; its
            // target must be the load's own device.
            var loadLink = load.Device.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).FirstOrDefault();
            if (loadLink == null ||
                loadLink.Target.Id != load.Device.Id)
            {
                return null;
            }

            // Only the first infeed and feeder of the group are used; if none exist, the load
            // is skipped.
            var infeed = m_MainCircuitEnvironments.GetInfeeds(load.Device.GetGroup()).FirstOrDefault();
            var feeder = m_MainCircuitEnvironments.GetFeeders(load.Device.GetGroup()).FirstOrDefault();
            if (infeed == null || feeder == null)
            {
                return null;
            }

            return new ManuallyDefinedVfd(load, infeed, feeder);
        }
    }
}
