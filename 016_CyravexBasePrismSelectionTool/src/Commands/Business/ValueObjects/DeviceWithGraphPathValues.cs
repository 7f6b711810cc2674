/*
 * Carries a device count, name, incomplete-configuration flag, article Mlfbs and graph path
 * values. All are fixed by the constructor, which stores the given references as they are, without
 * null checks.
 */
using System.Collections.Generic;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

public class DeviceWithGraphPathValues
{
    public DeviceWithGraphPathValues(int deviceCount, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, IEnumerable<string> articleMlfbs, string deviceName, bool configurationIncomplete)
    {
        DeviceCount = deviceCount;
        DeviceName = deviceName;
        ConfigurationIncomplete = configurationIncomplete;
        GraphPathValues = graphPathValues;
        ArticleMlfbs = articleMlfbs;
    }

    public IEnumerable<string> ArticleMlfbs { get; private set; }

    /// <summary>
    /// Each pair maps a string key to a dictionary of scalar values. A lazy sequence passed in is
    /// run anew on every enumeration.
    /// </summary>
    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GraphPathValues { get; private set; }
    public int DeviceCount { get; private set; }
    public string DeviceName { get; private set; }
    public bool ConfigurationIncomplete { get; private set; }
}
