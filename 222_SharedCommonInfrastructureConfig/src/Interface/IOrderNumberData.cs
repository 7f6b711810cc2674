using System.Collections.Generic;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface;

/// <summary>
/// Manage OrderNumber as found in Secondary OrderNumbers info class.
/// This class has to be derived in config specific code for order numbers which cannot be handled with default OrderNumberData class.
/// Read OrderNumber at start with correct Def and write OrderNumber at end to Session or config file.
/// Common function are in Base class OrderNumberBase
/// </summary>
public interface IOrderNumberData
{
    OrderNumberDef Def { get; }

    /// <summary>
    /// Both the interface and each order number carry an Editable flag, so a caller may need to
    /// check both.
    /// </summary>
    bool Editable { get; set; }

    /// <summary>
    /// Quantity travels with the number into the OrderNumberWithQuantity produced by
    /// ConvertToOrderNumber.
    /// </summary>
    int Quantity { get; set; }

    OrderNumberWithQuantity ConvertToOrderNumber();

    /// <summary>
    /// Article parts are keyed by OptionDef, so each option contributes at most one part to an
    /// order number.
    /// </summary>
    IArticlePart GetArticlePart(OptionDef def);

    void AddArticlePart(OptionDef def, IArticlePart value);

    void RemoveArticlePart(OptionDef def);

    /// <summary>
    /// Expected to report whether any article part is set, so empty numbers can be skipped when
    /// writing out.
    /// </summary>
    bool IsEmpty();

    int DigitsLength();

    IDictionary<string, object> Consequences { get; }
}
