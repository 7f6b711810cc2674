using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Central access point of all group types provided by the CPD products
/// </summary>
public class CpdGroupTypes
{
    /// <summary>
    /// Prevents direct instantiation.
    /// </summary>
    protected CpdGroupTypes()
    {
    }

    /// <summary>
    /// Contains the Load-Feeder-Iec group type
    /// </summary>
    public static ExtensibleGroupType LoadFeederIec { get; protected set; }

    /// <summary>
    /// Contains the Infeed-Iec groupType
    /// </summary>
    public static InfeedIecExtensibleGroupType InfeedIec { get; protected set; }

    /// <summary>
    /// Contains the Load-Feeder-Ul group type
    /// </summary>
    public static ExtensibleGroupType LoadFeederUl { get; protected set; }

    /// <summary>
    /// Contains the Infeed-Ul groupType
    /// </summary>
    public static InfeedUlExtensibleGroupType InfeedUl { get; protected set; }

    /// <summary>
    /// Contains the FeederConfig-Ul group type
    /// </summary>
    public static ExtensibleGroupType FeederConfigUl { get; protected set; }

    /// <summary>
    /// Contains the FeederConfig-Iec group type
    /// </summary>
    public static ExtensibleGroupType FeederConfigIec { get; protected set; }

    /// <summary>
    /// Contains the LoadGroup group type
    /// </summary>
    public static LoadGroupExtensibleGroupType LoadGroup { get; protected set; }

    /// <summary>
    /// Contains the MainSwitchConfig group type
    /// </summary>
    public static ExtensibleGroupType MainSwitchConfig { get; protected set; }

    /// <summary>
    /// Contains the LoadGroupCbConfig group type
    /// </summary>
    public static ExtensibleGroupType LoadGroupCbConfig { get; protected set; }
}
