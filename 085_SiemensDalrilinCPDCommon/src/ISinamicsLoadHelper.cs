/*
 * Links electrical loads to frequency converters, which are handled as line-side devices, and
 * builds IEC load feeders for those converters. Converters can be listed, filtered against infeed
 * settings, validated, looked up from a load device and created anew. Loads can be connected,
 * disconnected and refreshed from a converter. Connecting, disconnecting and creating feeders or
 * converters all take an IGraph to work on.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.CPD.LineSideDevices;
namespace Siemens.Dalrilin.CPD.Common
{
    public interface ISinamicsLoadHelper
    {
        IFrequencyConverterDeviceProviders FrequencyConverterDeviceProviders { get; }

        void ConnectToLoad(ICpdElectricalLoad load, ILineSideDevice lineSideDevice, IGraph graph);

        LoadFeederIecModel CreateIecFeederForFrequenyConverterArticle(ILineSideDevice frequencyConverter, IReadOnlyGroup infeedGroup, string source, IInfeedIecHelper infeedIecHelper, IGraph graph);

        /// <summary>
        /// The plural form of the method above, for several selected converters at once.
        /// </summary>
        IEnumerable<LoadFeederIecModel> CreateIecFeederForFrequenyConverterArticles(IEnumerable<ILineSideDevice> selectedFrequencyConverters, IReadOnlyGroup infeedGroup, string source, IInfeedIecHelper infeedIecHelper, IGraph graph);

        void DisconnectLoad(ElectricalLoadIecModel load, IGraph graph);

        /// <summary>
        /// connectionState is optional and defaults to null.
        /// </summary>
        IEnumerable<ILineSideDevice> GetAvailableFrequencyConverters(ConnectionState? connectionState = null);

        ILineSideDevice GetConnectedFrequencyConverter(IReadOnlyDevice loadDevice);

        IEnumerable<ILineSideDevice> GetFittingFrequencyConverters(ICpdInfeed infeedSettings);

        /// <summary>
        /// Returns whether the converter is valid, and reports through the out flag whether it was
        /// missing from the assignment table.
        /// </summary>
        bool IsFrequencyConverterValid(ILineSideDevice frequencyConverter, ICpdInfeed infeedSettings, out bool notFoundInAssignmentTable);

        (bool found, bool notFoundInAssignmentTable) TryGetSizerLineSideDevice(IReadOnlyDevice loadDevice, out ILineSideDevice sizerLineSideDevice);

        void UpdateLoadFromFrequencyConverter(ElectricalLoadIecModel load, ILineSideDevice frequencyConverter);

        ICpdElectricalLoad GetLoadFromFrequencyConverter(ILineSideDevice frequencyConverter);

        /// <summary>
        /// Follows the Try pattern: the bool tells whether a converter was created and returned
        /// through the out parameter.
        /// </summary>
        bool TryCreateNewSizerFrequencyConverter(IGraph graph, out ILineSideDevice lineSideDevice);

        bool TryCreateNewSpcFrequencyConverter(IGraph graph, out ILineSideDevice lineSideDevice);
    }
}
