/*
 * Holds one device use case read from a catalog XML element: its constraints, up to three optional
 * device-type parameter blocks, and three function flags that decide which subsystem types it
 * serves. The constructor fills Constraints first because CreateIdentifier builds the JSON
 * identifier from them. It then reads the parameter blocks and the function flags. Callers filter
 * by role through MatchesSubsystemType or SubsystemTypes, and tell use cases apart through
 * Identifier or GetHierarchyIdentifier.
 */
using System.Diagnostics;
using System.Globalization;
using System.Xml.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

[DebuggerDisplay($"{nameof(UseCase)} for {{{nameof(PartNumber)}}}")]
public class UseCase
{
    /// <summary>
    /// Leaves every property at its default except for an empty constraint list and an empty
    /// identifier; Clone uses this and then sets the properties itself.
    /// </summary>
    public UseCase()
    {
        Constraints = new List<Constraint>();
        Identifier  = "";
    }

    public UseCase(string vdmaIdentifier, string deviceIdentifier, XElement element, string groupKey,
                   string nameKey, string partNumber, CultureInfo culture
    )
    {
        GroupKey   = groupKey;
        NameKey    = nameKey;
        PartNumber = partNumber;
        // Must run before CreateIdentifier, which reads Constraints. A missing Constraints element
        // gives an empty list, not null.
        Constraints = element.Element("Constraints")
                            ?.Elements()
                            .Select(elem => new Constraint(elem))
                            .ToList() ?? new List<Constraint>();
        Identifier = CreateIdentifier(vdmaIdentifier, deviceIdentifier, partNumber);
        Device     = deviceIdentifier;
        var parameter = element.Element("Parameter");
        var deviceType1 = parameter?.Element("DeviceType1");
        var deviceType2 = parameter?.Element("DeviceType2");
        var deviceType3 = parameter?.Element("DeviceType3");
        // Each block stays null when its element is absent, and IsValid is false only when all
        // three are null.
        DeviceType1Parameters = deviceType1 is null ? null : new DeviceType1Parameters(deviceType1, culture);
        DeviceType2Parameters = deviceType2 is null ? null : new DeviceType2Parameters(deviceType2, culture);
        DeviceType3Parameters = deviceType3 is null ? null : new DeviceType3Parameters(deviceType3, culture);
        var function = element.Element("Function");
        // Without a Function element all three flags stay false, so the use case matches no
        // subsystem type.
        if (function is null) return;
        foreach (var child in function.Elements())
        {
            var val = ParseBool(child.Value);
            // Unknown child names are ignored, and a repeated name overwrites the earlier value.
            switch (child.Name.LocalName)
            {
                case "InputFunction":
                    IsDetection = val;
                    break;
                case "LogicFunction":
                    IsEvaluation = val;
                    break;
                case "OutputFunction":
                    IsReaction = val;
                    break;
            }
        }
    }

    public string Device { get; set; }
    public string Identifier { get; set; }
    public bool IsBuiltIn { get; set; }
    public List<Constraint> Constraints { get; set; }
    public DeviceType1Parameters? DeviceType1Parameters { get; set; }
    public DeviceType2Parameters? DeviceType2Parameters { get; set; }
    public DeviceType3Parameters? DeviceType3Parameters { get; set; }
    public string GroupKey { get; set; }

    public bool IsDetection { get; set; }
    public bool IsValid => DeviceType1Parameters != null || DeviceType2Parameters != null || DeviceType3Parameters != null;
    public bool IsEvaluation { get; set; }

    public string NameKey { get; set; }
    public bool IsReaction { get; set; }
    public string PartNumber { get; set; }

    /// <summary>
    /// Joins only the applicable constraints, in list order, as Hierarchy:Key pairs separated by
    /// semicolons, e.g. "Hierarchy2:A;Hierarchy3:B". With none applicable it returns an empty
    /// string.
    /// </summary>
    public string? GetHierarchyIdentifier()
    {
        return string.Join(";", Constraints.Where(c => c.IsApplicable()).Select(c => c.Hierarchy + ":" + c.Key));
    }

    /// <summary>
    /// Serializes the vdma name, device, part number and the constraint keys sorted by hierarchy
    /// name, so two use cases share an identifier only when all of these agree.
    /// </summary>
    private string CreateIdentifier(string vdmaIdentifier, string deviceIdentifier, string partNumber)
    {
        var data = new IdentifierData {
                Vdma = vdmaIdentifier, Device = deviceIdentifier, PartNumber = partNumber,
                Hierarchies = Constraints.OrderBy(c => c.Hierarchy).Select(c => c.Key).ToList()
        };
        return JsonConvert.SerializeObject(data);
    }

    public bool MatchesSubsystemType(SubsystemType subsystemType)
    {
        return subsystemType switch {
                SubsystemType.Detection  => IsDetection,
                SubsystemType.Evaluation => IsEvaluation,
                SubsystemType.Reaction   => IsReaction,
                _                        => false
        };
    }

    /// <summary>
    /// Yields the set flags in the fixed order Detection, Evaluation, Reaction, and yields nothing
    /// when no flag is set.
    /// </summary>
    public IEnumerable<SubsystemType> SubsystemTypes
    {
        get
        {
            if (IsDetection) yield return SubsystemType.Detection;
            if (IsEvaluation) yield return SubsystemType.Evaluation;
            if (IsReaction) yield return SubsystemType.Reaction;
        }
    }

    /// <summary>
    /// Only a case-insensitive "true" gives true; null, "1" or any other text gives false.
    /// </summary>
    private static bool ParseBool(string? value)
    {
        return value?.Equals("true", StringComparison.InvariantCultureIgnoreCase) ?? false;
    }

    /// <summary>
    /// Copies the values into a new instance made by the default constructor. Constraints refers to
    /// the same list object, so a change to that list shows in both instances.
    /// </summary>
    public UseCase Clone()
    {
        var clone = new UseCase {
                Constraints           = Constraints, DeviceType1Parameters = DeviceType1Parameters,
                DeviceType2Parameters = DeviceType2Parameters, DeviceType3Parameters = DeviceType3Parameters,
                GroupKey              = GroupKey, IsBuiltIn = IsBuiltIn,
                IsDetection           = IsDetection, IsEvaluation = IsEvaluation,
                IsReaction            = IsReaction, NameKey = NameKey,
                PartNumber            = PartNumber, Identifier = Identifier
        };

        return clone;
    }

    /// <summary>
    /// Group key used when a device has no Group key attribute.
    /// </summary>
    public const string NoGroupKey = "none";

    private sealed class IdentifierData
    {
        public string? Vdma { get; set; }
        public string Device { get; set; }
        public string? PartNumber { get; set; }
        public List<string?>? Hierarchies { get; set; }
    }
}
