/*
 * Wraps saving an IEC electrical load model onto its device as a plugin command. The target device
 * is fixed at construction, either given directly or found as the first IEC load device in a
 * group. Execute later gets a writer for that device from the graph and passes the model to the
 * load data provider. CanExecute and Execute act only when the parameter is an
 * ElectricalLoadIecModel.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Commands
{
    public class SaveElectricalLoadDeviceCommand : IPluginCommandAbstraction
    {
        private readonly IReadOnlyDevice m_Device;
        private readonly ILoadDataProviderIec m_LoadDataProvider;

        /// <summary>
        /// Text id reported for the transaction this command runs in.
        /// </summary>
        public string TransactionTextId { get; } = "ElectricalLoadChanged";

        public SaveElectricalLoadDeviceCommand(IReadOnlyDevice device, ILoadDataProviderIec loadDataProvider)
        {
            m_Device = device;
            m_LoadDataProvider = loadDataProvider;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveElectricalLoadDeviceCommand" /> class.
        /// </summary>
        /// <param name="loadContainingGroup">The load containing group.</param>
        /// <param name="loadDataProvider">The load data provider.</param>
        /// <exception cref="System.ArgumentNullException">loadContainingGroup</exception>
        public SaveElectricalLoadDeviceCommand(IReadOnlyGroup loadContainingGroup, ILoadDataProviderIec loadDataProvider)
        {
            loadContainingGroup.AssertNotNull();

            // Picks the first device in the group that passes the IEC load type check; if none
            // does, m_Device is null.
            m_Device = loadContainingGroup.GetDevices().FirstOrDefault(ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType);
            m_LoadDataProvider = loadDataProvider;
        }

        public bool CanExecute(IReadOnlyGraph accessor, object parameter)
        {
            return parameter is ElectricalLoadIecModel;
        }

        public void Execute(IGraph accessor, object parameter)
        {
            accessor.AssertNotNull();

            var loadDevice = accessor.GetWriter(m_Device);

            // For any other parameter type the writer is still fetched, but nothing is saved.
            if (parameter is ElectricalLoadIecModel)
            {
                m_LoadDataProvider.SaveElectricalLoad(loadDevice, parameter as ElectricalLoadIecModel);
            }
        }
    }
}
