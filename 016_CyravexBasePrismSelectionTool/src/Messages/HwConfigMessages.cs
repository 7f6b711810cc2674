/*
 * Messages about a hardware configuration exchange: one carries the devices and per-key property
 * data from an accessory import, one signals that the import was cancelled, and one carries an
 * engineering system integration result as a string.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Messages;

public class HwConfigAccessoryImportResultTechMessage : Message
{
    public IEnumerable<HwConfigImportDevice> HwConfigImportDevices { get; set; }
    /// <summary>
    /// Nested lookup: each outer string key maps to its own read-only dictionary of string-keyed
    /// values.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> ImportPropertyDataList { get; set; }

    public HwConfigAccessoryImportResultTechMessage(object sender,
        IEnumerable<HwConfigImportDevice> hwConfigImportDevices,
        IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> importPropertyDataList) : base(sender)
    {
        HwConfigImportDevices = hwConfigImportDevices;
        ImportPropertyDataList = importPropertyDataList;
    }
}

public class HwConfigAccessoryImportCancelMessage : Message
{
    /// <summary>
    /// Carries only the sender, because receivers need no data beyond the cancellation itself.
    /// </summary>
    public HwConfigAccessoryImportCancelMessage(object sender) : base(sender)
    { }
}

public class HwConfigIntegrationEngineeringSystemResultTechMessage : Message
{
    public string EngineeringSystemResult { get; set; }

    public HwConfigIntegrationEngineeringSystemResultTechMessage(object sender, string engineeringSystemResult) : base(sender)
    {
        EngineeringSystemResult = engineeringSystemResult;
    }
}
