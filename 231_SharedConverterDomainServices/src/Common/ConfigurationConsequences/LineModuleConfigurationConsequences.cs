/*
 * Reads the line-module values of a configuration result and wraps them in
 * LineModuleConfigurationConsequences. The values are three int cable limits, four strings for
 * interface module, basic line filter, voltage sensing module and line reactor, and an
 * extension-axes cable flag. The extractor's public status overload goes through a private
 * overload that takes the consequence object itself. A second public overload takes the raw
 * dictionary, and both read the same eight keys. The resulting class is an immutable value with
 * field-wise equality, a matching hash code, cloning and ISerializable support. Its serialization
 * names are written in GetObjectData and read back in the deserialization constructor.
 */
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.DomainModel.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Runtime.Serialization;

namespace Shared.Converter.DomainServices.Common.ConfigurationConsequences;

public static class ExtractLineModuleConfigurationConsequencies
{
    /// <summary>
    /// A null status is forwarded as a null consequence; handling that null is left to the typed
    /// getters.
    /// </summary>
    public static LineModuleConfigurationConsequences ExtractDimensioningData(IConfigurationStatus configurationStatus)
    {
        return ExtractDimensioningData(configurationStatus?.ConfigurationConsequence);
    }

    /// <summary>
    /// Unlike the converter extractor, this overload passes the consequence object itself to the
    /// getters rather than its PrimaryConsequenceDictionary.
    /// </summary>
    private static LineModuleConfigurationConsequences ExtractDimensioningData(IConfigurationConsequence configurationConsequence)
    {
        var cat2CableLimit = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.Cat2CableLimit);
        var cat3CableLimit = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.Cat3CableLimit);
        var shieldedCableLimit = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.ShieldedCableLimit);
        var activeInterfaceModule = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.ActiveInterfaceModule);
        var basicLineFilter = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.BasicLineFilter);
        var voltageSensingModule = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.VoltageSensingModule);
        string lineReactor = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.LineReactor);
        // Kept as bool? so that "no value reported" stays distinct from false.
        var isExtensionAxesCableSelected = CommonConfigurationConsequenceFunctions.GetBoolLimit(configurationConsequence, ConfigurationConsequenceList.IsExtensionAxesCableSelected);

        return new LineModuleConfigurationConsequences(
            cat2CableLimit,
            cat3CableLimit,
            shieldedCableLimit,
            activeInterfaceModule,
            basicLineFilter,
            voltageSensingModule,
            lineReactor,
            isExtensionAxesCableSelected);
    }

    /// <summary>
    /// Reads exactly the same keys as the private overload above. Adding or removing a value means
    /// changing both overloads and the constructor call in each.
    /// </summary>
    public static LineModuleConfigurationConsequences ExtractDimensioningData(IDictionary<string, object> configurationConsequence)
    {
        var cat2CableLimit = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.Cat2CableLimit);
        var cat3CableLimit = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.Cat3CableLimit);
        var shieldedCableLimit = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.ShieldedCableLimit);
        var activeInterfaceModule = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.ActiveInterfaceModule);
        var basicLineFilter = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.BasicLineFilter);
        var voltageSensingModule = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.VoltageSensingModule);
        string lineReactor = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.LineReactor);
        var isExtensionAxesCableSelected = CommonConfigurationConsequenceFunctions.GetBoolLimit(configurationConsequence, ConfigurationConsequenceList.IsExtensionAxesCableSelected);

        return new LineModuleConfigurationConsequences(
            cat2CableLimit,
            cat3CableLimit,
            shieldedCableLimit,
            activeInterfaceModule,
            basicLineFilter,
            voltageSensingModule,
            lineReactor,
            isExtensionAxesCableSelected);
    }
}

/// <summary>
/// With both [Serializable] and ISerializable, a formatter calls GetObjectData when writing and the
/// (SerializationInfo, StreamingContext) constructor when reading, instead of serializing fields
/// automatically.
/// </summary>
[Serializable]
public class LineModuleConfigurationConsequences : EqualityComparerBase<LineModuleConfigurationConsequences>, ICloneable<LineModuleConfigurationConsequences>, ISerializable
{
    public int? Cat2CableLimit { get; }

    public int? Cat3CableLimit { get; }

    public int? ShieldedCableLimit { get; }

    public string ActiveInterfaceModule { get; }

    public string BasicLineFilter { get; }

    public string VoltageSensingModule { get; }

    public string LineReactor { get; }

    public bool? IsExtensionAxesCableSelected { get; }

    /// <summary>
    /// Stores each argument unchanged; nullable members may stay null, and no range or consistency
    /// check is made on the cable limits.
    /// </summary>
    public LineModuleConfigurationConsequences(
        int? cat2CableLimit,
        int? cat3CableLimit,
        int? shieldedCableLimit,
        string activeInterfaceModule,
        string basicLineFilter,
        string voltageSensingModule,
        string lineReactor,
        bool? isExtensionAxesCableSelected)
    {
        Cat2CableLimit = cat2CableLimit;
        Cat3CableLimit = cat3CableLimit;
        ShieldedCableLimit = shieldedCableLimit;
        ActiveInterfaceModule = activeInterfaceModule;
        BasicLineFilter = basicLineFilter;
        VoltageSensingModule = voltageSensingModule;
        LineReactor = lineReactor;
        IsExtensionAxesCableSelected = isExtensionAxesCableSelected;
    }

    /// <summary>
    /// Deserialization constructor; SerializationInfo.GetValue throws a SerializationException if a
    /// name written by GetObjectData is absent. A stored null comes back as null through the
    /// nullable casts, so an instance with no values round-trips unchanged.
    /// </summary>
    public LineModuleConfigurationConsequences(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        Cat2CableLimit = (int?)info.GetValue("Cat2CableLimit", typeof(int?));
        Cat3CableLimit = (int?)info.GetValue("Cat3CableLimit", typeof(int?));
        ShieldedCableLimit = (int?)info.GetValue("ShieldedCableLimit", typeof(int?));
        ActiveInterfaceModule = (string)info.GetValue("ActiveInterfaceModule", typeof(string));
        BasicLineFilter = (string)info.GetValue("BasicLineFilter", typeof(string));
        VoltageSensingModule = (string)info.GetValue("VoltageSensingModule", typeof(string));
        LineReactor = (string)info.GetValue("LineReactor", typeof(string));
        IsExtensionAxesCableSelected = (bool?)info.GetValue("IsExtensionAxesCableSelected", typeof(bool?));
    }

    /// <summary>
    /// Equals checks null first, then reference identity, then the type, and finally compares all
    /// eight properties. Nullable Equals treats two nulls as equal, and string.Equals is ordinal
    /// and case-sensitive. So instances with null limits and "A" versus "a" as
    /// ActiveInterfaceModule are not equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LineModuleConfigurationConsequences targetObject)
        {
            return false;
        }

        return Cat2CableLimit.Equals(targetObject.Cat2CableLimit)
            && Cat3CableLimit.Equals(targetObject.Cat3CableLimit)
            && ShieldedCableLimit.Equals(targetObject.ShieldedCableLimit)
            && string.Equals(ActiveInterfaceModule, targetObject.ActiveInterfaceModule)
            && string.Equals(BasicLineFilter, targetObject.BasicLineFilter)
            && string.Equals(VoltageSensingModule, targetObject.VoltageSensingModule)
            && string.Equals(LineReactor, targetObject.LineReactor)
            && IsExtensionAxesCableSelected.Equals(targetObject.IsExtensionAxesCableSelected);
    }

    /// <summary>
    /// Combines the same eight properties that Equals compares, so equal instances get equal hash
    /// codes. HashCode.Combine is seeded per process, so these values must not be stored or
    /// compared across runs.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            Cat2CableLimit,
            Cat3CableLimit,
            ShieldedCableLimit,
            ActiveInterfaceModule,
            BasicLineFilter,
            VoltageSensingModule,
            LineReactor,
            IsExtensionAxesCableSelected);
    }

    /// <summary>
    /// Builds a new instance from the current values. Strings are shared by reference, which is
    /// harmless because strings and the nullable value members are immutable.
    /// </summary>
    public LineModuleConfigurationConsequences Clone()
    {
        return new LineModuleConfigurationConsequences(
            Cat2CableLimit,
            Cat3CableLimit,
            ShieldedCableLimit,
            ActiveInterfaceModule,
            BasicLineFilter,
            VoltageSensingModule,
            LineReactor,
            IsExtensionAxesCableSelected);
    }

    /// <summary>
    /// Each property is written with its explicit nullable or string type under a fixed name. These
    /// names must stay identical to those read in the deserialization constructor, or reading old
    /// data fails.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info), "serialization info is null");
        }

        info.AddValue("Cat2CableLimit", Cat2CableLimit, typeof(int?));
        info.AddValue("Cat3CableLimit", Cat3CableLimit, typeof(int?));
        info.AddValue("ShieldedCableLimit", ShieldedCableLimit, typeof(int?));
        info.AddValue("ActiveInterfaceModule", ActiveInterfaceModule, typeof(string));
        info.AddValue("BasicLineFilter", BasicLineFilter, typeof(string));
        info.AddValue("VoltageSensingModule", VoltageSensingModule, typeof(string));
        info.AddValue("LineReactor", LineReactor, typeof(string));
        info.AddValue("IsExtensionAxesCableSelected", IsExtensionAxesCableSelected, typeof(bool?));
    }
}
