// The electrical standards (IEC, UL, both) that the designer's generic helpers take as type argument (IStandard, 085).
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;

namespace Siemens.Dalrilin.CPD.Product
{
    /// <summary>
    /// The IEC standard: infeed, load feeder, feeder and load group types of the IEC designer.
    /// </summary>
    public class IEC : IStandard
    {
        public static bool IsInfeedIecGroup(IReadOnlyGroup group) => InfeedIecExtensibleGroupType.IsInfeedGroup(group);

        public static bool IsLoadFeederIecGroup(IReadOnlyGroup group) => LoadFeederIecExtensibleGroupType.IsLoadFeederGroup(group);

        public bool IsInfeedGroup(IReadOnlyGroup group) => InfeedIecExtensibleGroupType.IsInfeedGroup(group);

        public bool IsLoadFeederGroup(IReadOnlyGroup group) => LoadFeederIecExtensibleGroupType.IsLoadFeederGroup(group);

        public bool IsElectricalLoadDevice(IReadOnlyDevice device) => ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType(device);

        /// <summary>
        /// A power supply load is the device that holds the SITOP article an IEC load is associated with.
        /// </summary>
        public bool IsPowerSupplyLoadDevice(IReadOnlyDevice device) => device?.GetArticles().Any(article => article.IsSitop()) == true;

        /// <summary>
        /// The as-cast and ?. turn a null group, or one that is not an IReadOnlyExtensibleGroup,
        /// into a null Type, so the comparison runs instead of throwing.
        /// </summary>
        public bool IsFeederGroup(IReadOnlyGroup group) => (group as IReadOnlyExtensibleGroup)?.Type == CpdGroupTypes.FeederConfigIec;

        public bool IsLoadGroupGroup(IReadOnlyGroup group) => LoadGroupExtensibleGroupType.IsLoadGroupGroupType(group);
    }

    /// <summary>
    /// The UL standard. UL loads are never power supply loads, and load groups exist only under IEC.
    /// </summary>
    public class UL : IStandard
    {
        public static bool IsInfeedUlGroup(IReadOnlyGroup group) => InfeedUlExtensibleGroupType.IsInfeedGroup(group);

        public static bool IsLoadFeederUlGroup(IReadOnlyGroup group) => LoadFeederUlExtensibleGroupType.IsLoadFeederGroup(group);

        public bool IsInfeedGroup(IReadOnlyGroup group) => InfeedUlExtensibleGroupType.IsInfeedGroup(group);

        public bool IsLoadFeederGroup(IReadOnlyGroup group) => LoadFeederUlExtensibleGroupType.IsLoadFeederGroup(group);

        public bool IsElectricalLoadDevice(IReadOnlyDevice device) => ElectricalLoadUlDeviceType.IsElectricalLoadUlDeviceType(device);

        /// <summary>
        /// Fixed at false, so AllStandards.IsPowerSupplyLoadDevice gives the same answer as IEC's
        /// SITOP article check.
        /// </summary>
        public bool IsPowerSupplyLoadDevice(IReadOnlyDevice device) => false;

        public bool IsFeederGroup(IReadOnlyGroup group) => (group as IReadOnlyExtensibleGroup)?.Type == CpdGroupTypes.FeederConfigUl;

        /// <summary>
        /// Fixed at false, so AllStandards.IsLoadGroupGroup gives the same answer as IEC's check.
        /// </summary>
        public bool IsLoadGroupGroup(IReadOnlyGroup group) => false;
    }

    /// <summary>
    /// Either standard: true where IEC or UL is true.
    /// </summary>
    public class AllStandards : IStandard
    {
        /// <summary>
        /// IEC comes before UL, and Any stops at the first true result, so a UL check runs only
        /// after IEC has returned false. IEC and UL declare no fields, so one shared instance of
        /// each serves every call.
        /// </summary>
        private static readonly IStandard[] Standards = [new IEC(), new UL()];

        public static bool IsLoadFeederAnyStandardGroup(IReadOnlyGroup group) => Standards.Any(s => s.IsLoadFeederGroup(group));

        /// <summary>
        /// Example: for a UL infeed group, IEC returns false and UL returns true, so the result is
        /// true.
        /// </summary>
        public bool IsInfeedGroup(IReadOnlyGroup group) => Standards.Any(s => s.IsInfeedGroup(group));

        public bool IsLoadFeederGroup(IReadOnlyGroup group) => Standards.Any(s => s.IsLoadFeederGroup(group));

        public bool IsElectricalLoadDevice(IReadOnlyDevice device) => Standards.Any(s => s.IsElectricalLoadDevice(device));

        public bool IsPowerSupplyLoadDevice(IReadOnlyDevice device) => Standards.Any(s => s.IsPowerSupplyLoadDevice(device));

        public bool IsFeederGroup(IReadOnlyGroup group) => Standards.Any(s => s.IsFeederGroup(group));

        public bool IsLoadGroupGroup(IReadOnlyGroup group) => Standards.Any(s => s.IsLoadGroupGroup(group));
    }

    /// <summary>
    /// The standards' group checks as extension methods of a group.
    /// </summary>
    public static class StandardGroupExtensions
    {
        public static bool IsInfeedGroup(this IReadOnlyGroup group) => InfeedExtensibleGroupTypeBase.IsInfeedGroup(group);

        public static bool IsMainSwitchGroup(this IReadOnlyGroup group) => Objects.MainSwitch.MainSwitchConfigGroupType.IsMainSwitchGroup(group);

        /// <summary>
        /// Creates a new AllStandards on each call; the work goes to the shared static array.
        /// </summary>
        public static bool IsInfeedAnyStandardGroup(this IReadOnlyGroup group) => new AllStandards().IsInfeedGroup(group);

        public static bool IsFeederIecGroup(this IReadOnlyGroup group) => new IEC().IsFeederGroup(group);

        public static bool IsFeederUlGroup(this IReadOnlyGroup group) => new UL().IsFeederGroup(group);

        public static bool IsFeederAnyStandardGroup(this IReadOnlyGroup group) => new AllStandards().IsFeederGroup(group);

        public static bool IsLoadFeederGroup(this IReadOnlyGroup group) => new AllStandards().IsLoadFeederGroup(group);

        public static bool IsLoadFeederAnyStandardGroup(this IReadOnlyGroup group) => AllStandards.IsLoadFeederAnyStandardGroup(group);

        public static bool IsLoadGroupGroupType(this IReadOnlyGroup group) => LoadGroupExtensibleGroupType.IsLoadGroupGroupType(group);
    }
}
