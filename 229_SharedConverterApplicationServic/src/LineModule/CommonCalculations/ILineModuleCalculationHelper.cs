/*
 * Declares line module calculation steps. Dimensioning data is derived from product data, DC link
 * input, combi axis assignments, cable data and configuration consequences. Base type data is then
 * built from that dimensioning result. Helpers cover unassigned axis ids, combi motor module
 * checks and expansion combi data.
 */
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.LineModule.CommonCalculations;

public interface ILineModuleCalculationHelper
{
    /// <summary>
    /// The two nullable SZDouble capacitance values are optional inputs. The parallel connection
    /// count and the removal, selection and check flags change the calculation, and a cancellation
    /// token allows it to be stopped.
    /// </summary>
    LineModuleDimensioningData GetLineModuleDimensioningData(BaseLineModuleProductData productData,
        DcLinkDataInput dcLinkDataInput,
        Dictionary<string, CombiSlotType> combiAssignedAxisIds,
        ICableDataForLineModule cableData,
        LineModuleConfigurationConsequences configurationConsequences,
        IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi,
        bool userSelection,
        bool shouldRemoveInternalCapacities,
        bool ignoreCheck,
        int numberOfParallelConnections,
        SZDouble? selectedLineModuleDcLinkCapacity,
        SZDouble? capacitorModuleCapacitance,
        CancellationToken cancelToken);

    /// <summary>
    /// Takes a LineModuleDimensioningData, the type GetLineModuleDimensioningData returns. For a
    /// given product, that call supplies this one's input.
    /// </summary>
    LineModuleBaseTypeData GetLineModuleBaseTypeData(BaseLineModuleProductData productData, LineModuleDimensioningData dimensioningData, bool productAvailableInDatabase);

    /// <summary>
    /// Takes the combi assignment dictionary, the DC link's assigned ids and the combi product, and
    /// returns the unassigned ids as strings.
    /// </summary>
    IEnumerable<string> GetUnassignedAxisIds(Dictionary<string, CombiSlotType> combiAssignedAxisIds, IEnumerable<string> dcLinkAssignedAxisIds, CombiProductData combiProductData);

    /// <summary>
    /// Extends a motor module details result with combi checks for one slot type.
    /// </summary>
    GetCombiMotorModuleDetailsResult ChecksForCombi(CombiSlotType combiSlotType, MotorModuleCalculationsInput input, GetMotorModuleDetailsResult result, CombiProductData combiProductData, CancellationToken cancelToken);

    /// <summary>
    /// The result is nullable, so callers have to handle an order number that yields no expansion
    /// data.
    /// </summary>
    ExpansionCombiMotorModuleData? GetExpansionCombiMotorModuleData(string orderNumber);
}
