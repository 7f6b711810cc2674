/*
 * Declares the line module data a DC link needs. This covers capacitance, which may be null, plus
 * type, construction, frame size, DRIVE-CLiQ compatibility, connectable sides and control unit
 * traits. It also exposes arrangement data, a maximum drive line-up provider and the selected base
 * type order number.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Siemens.Sizer.Significance;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface ILineModuleDataForDcLink : ICloneable<ILineModuleDataForDcLink>
{
    ConverterDataForArrangement GetConverterDataForArrangement();

    SZDouble? DcLinkCapacitance { get; }

    LineModule LineModuleType { get; }

    bool IsDriveCliqCompatible { get; }

    TypeOfConstruction TypeOfConstruction { get; }

    bool IsMoveable { get; }

    string FrameSize { get; }

    /// <summary>
    /// Each lookup takes a component order number and may return null when no data is found for it.
    /// </summary>
    ActiveInterfaceModuleData? GetActiveInterfaceModuleData(string aimOrderNumber);
    BasicLineFilterData? GetBasicLineFilterData(string blfOrderNumber);

    ConnectableSide ConnectableSides { get; }

    CuSeparation CuSeparation { get; }

    bool IsCuSupportsSinumerik { get; }

    bool IsCuSyncNecessary { get; }

    IMaxDriveLineUpProvider GetMaxDriveLineUpProvider();

    string GetSelectedBaseTypeOrderNumber();
}
