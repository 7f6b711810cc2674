using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Implements filter logic which is used to filter a list of devices (with MLFB) from a given database.
    /// </summary>
    public interface IDeviceFilter
    {
        MlfbSearchSpaceHandler MlfbHandler { get; set; }
        /// <summary>
        /// Hanlder that realizes a general filter logic
        /// </summary>
        FilterCollectionHandler FilterHandler { get; set; }

        PmdProductGroup ProductGroup { get; set; }

        BaseDeviceFilterResultComparer ResultComparer { get; set; }

        /// <summary>
        /// Services, product group, handlers and comparer are settable, so they must be assigned
        /// before any SelectDevice call.
        /// </summary>
        ICpdBackendServiceContainer Services { get; set; }

        bool DoUnitTest { get; set; }

        /// <summary>
        /// Filters a list of MLFB according to a given configuration and given criteria
        /// </summary>
        /// <param name="inputArgs">Part of a selection configuration and inputs which describe the device</param>
        /// <param name="mlfbSearchSpace">List of MLFB which are going to be filtered</param>
        IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace,
            CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults);

        /// <summary>
        /// This overload takes no search space, so the candidates must come from MlfbHandler.
        /// </summary>
        IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog);

        /// <summary>
        /// Unlike SelectDevice, this returns one context result that can hold results for several
        /// devices.
        /// </summary>
        IFilterResult SelectDeviceForContext(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults);


        /// <summary>
        /// The log is passed by ref so each filter stage can add its own rejection entries to the
        /// same log.
        /// </summary>
        IList<string> SelectMlfbs(ref DeviceFilterLog filterLog, CultureInfo culture);

        IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs);

        IFilterResult CreateContextResult(BaseInputArgs inputArgs);
    }
}
