/*
 * Keeps drive loads in step with drive devices when the graph is edited. On each graph change
 * other than opening a file, it collects the new devices of type "Drives" and hands each to
 * HandleEvent with the provider's "changed" raiser. It then collects the drive devices whose
 * articles were removed and hands each to HandleEvent with the "removed" raiser. A drive is
 * skipped on removal if its device was removed too, or if it was already handled as created in the
 * same change set.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad
{
    using Siemens.Dalrilin.CPD.Common;

    using Cyravex.Plugin;

    using Siemens.CPD.LineSideDevices;
    using Siemens.Dalrilin.CPD.Common.Models;

    public class DtDrivesGraphListener
    {
        private readonly DtDrivesDeviceProvider m_DtDrivesDeviceProvider;
        private readonly ILoadDataProviderIec m_LoadDataProviderIec;

        public DtDrivesGraphListener(DtDrivesDeviceProvider dtDrivesDeviceProvider, ILoadDataProviderIec loadDataProviderIec)
        {
            m_DtDrivesDeviceProvider = dtDrivesDeviceProvider;
            m_LoadDataProviderIec = loadDataProviderIec;
        }

        public void OnGraphChange(IGraph graph, GraphChangeSet changes)
        {
            graph.AssertNotNull();
            changes.AssertNotNull();

            if (changes.ChangeReason == GraphChangeReason.FileOpen)
            {
                return;
            }

            // Articles with Mlfb "Rack" are skipped, and a device reached through several created
            // articles is handled once, by Id.
            var createdDrives = changes.CreatedArticles
                .Where(a => a.Mlfb != "Rack")
                .SelectWhereNotNull(c => c.GetDevice())
                .Where(d => d.DeviceType.DeviceTypeId == "Drives")
                .DistinctBy(d => d.Id)
                .ToArray();

            // Filled by HandleEvent with the Ids of created drives that reached an event. A
            // created drive that returned early is not added, so it can still be handled as
            // removed below.
            var handledDriveDevices = new HashSet<string>();

            foreach (var createdDriveDevice in createdDrives)
            {
                HandleEvent(m_DtDrivesDeviceProvider.RaiseLineSideDeviceChanged, createdDriveDevice, graph, handledDriveDevices);
            }

            var removedDrives = changes.RemovedArticles
                .SelectWhereNotNull(r => r.Device)
                .Where(d => d.DeviceType.DeviceTypeId == "Drives")
                .DistinctBy(d => d.Id)
                .ExceptBy(changes.RemovedDevices.Select(r => r.Device.Id), d => d.Id)
                .ExceptBy(handledDriveDevices, d => d.Id)
                .ToArray();

            foreach (var removedDriveDevice in removedDrives)
            {
                HandleEvent(m_DtDrivesDeviceProvider.RaiseLineSideDeviceRemoved, removedDriveDevice, graph);
            }
        }

        /// <summary>
        /// Does nothing unless the device has an ElectricalLoadIecModel load and the provider can
        /// build a drive from the two. If the load's order number already matches a non-empty drive
        /// Mlfb, only the event is raised, with the flag false. Otherwise the load takes the
        /// drive's Mlfb, even an empty one. Its SinamicsType is cleared, and the load is saved
        /// before the event, raised with the flag true, and saved again after the handlers have
        /// run.
        /// </summary>
        private void HandleEvent(Action<LinesideEventArgs> raiseEventAction, IReadOnlyDevice driveDevice, IGraph graph, HashSet<string>? handledDriveDeviceIds = null )
        {
            if (m_DtDrivesDeviceProvider.GetConnectedLoad(driveDevice) is not ElectricalLoadIecModel elm)
            {
                return;
            }

            var driveFromDevice = m_DtDrivesDeviceProvider.GetDriveFromDevice(driveDevice, elm);

            if (driveFromDevice == null)
            {
                return;
            }

            //ist MLFB gleich?-> verlasse funktion, ist ungleich konfiguriere mit MLFB neu und feuere event
            if (elm.OrderNumber == driveFromDevice.Mlfb && !string.IsNullOrEmpty(driveFromDevice.Mlfb))
            {
                raiseEventAction?.Invoke(new TransactionalLineSideEventArgs(driveFromDevice, graph, false));
                handledDriveDeviceIds?.Add(driveDevice.Id);
                return;
            }

            elm.OrderNumber = driveFromDevice.Mlfb;
            elm.SinamicsLoad.SinamicsType = null;
            m_LoadDataProviderIec.SaveElectricalLoad(graph.GetWriter(elm.Device), elm);

            raiseEventAction?.Invoke(new TransactionalLineSideEventArgs(driveFromDevice, graph, true));

            m_LoadDataProviderIec.SaveElectricalLoad(graph.GetWriter(elm.Device), elm);

            handledDriveDeviceIds?.Add(driveDevice.Id);
        }
    }
}
