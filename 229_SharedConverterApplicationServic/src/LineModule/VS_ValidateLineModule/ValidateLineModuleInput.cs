// Input of the line module validation (missing from the first commit; built by 134's ValidateLineModuleBrokerStrategy).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;

namespace Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;

/// <summary>
/// Immutable input of the line module validation, holding the selected order number and the data
/// sources the validation reads. Clone copies the members, and equality covers all of them.
/// </summary>
public sealed class ValidateLineModuleInput : ConverterInputBase<ValidateLineModuleInput>
{
    /// <summary>
    /// An empty or whitespace-only number makes the validation return null.
    /// </summary>
    public string SelectedConverterOrderNumber { get; }

    /// <summary>
    /// The validation looks up the selected order number here; a miss yields the not-in-database
    /// error result.
    /// </summary>
    public ILineModuleData LineModuleData { get; }

    /// <summary>
    /// Optional: when it is null or builds no config input, no configuration status is requested.
    /// </summary>
    public IConfigInputBuilder ConfigInputBuilder { get; }

    /// <summary>
    /// Must be set for the validation to run; its capacitor modules and assigned axis ids feed the
    /// dimensioning.
    /// </summary>
    public DcLinkDataInput DcLinkDataInput { get; }

    public ICableDataForLineModule CableDataForLineModule { get; }

    /// <summary>Axes assigned to the line module with their combi slots.</summary>
    public Dictionary<string, CombiSlotType> CombiAssignedAxisIds { get; }

    public IMotorModuleDataForLineModuleCombi MotorModuleDataForLineModuleCombi { get; }

    /// <summary>
    /// Compared with the product's MaxParallel to set IsNumberOfParallelLineModulesSupported.
    /// </summary>
    public int NumberOfParallelConnections { get; }

    /// <summary>
    /// Stores every argument as given, without checks. The dictionary is kept by reference, so
    /// later changes by the caller show through.
    /// </summary>
    public ValidateLineModuleInput(string selectedConverterOrderNumber, ILineModuleData lineModuleData, IConfigInputBuilder configInputBuilder,
        DcLinkDataInput dcLinkDataInput, ICableDataForLineModule cableDataForLineModule, Dictionary<string, CombiSlotType> combiAssignedAxisIds,
        IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi, int numberOfParallelConnections)
    {
        SelectedConverterOrderNumber = selectedConverterOrderNumber;
        LineModuleData = lineModuleData;
        ConfigInputBuilder = configInputBuilder;
        DcLinkDataInput = dcLinkDataInput;
        CableDataForLineModule = cableDataForLineModule;
        CombiAssignedAxisIds = combiAssignedAxisIds;
        MotorModuleDataForLineModuleCombi = motorModuleDataForLineModuleCombi;
        NumberOfParallelConnections = numberOfParallelConnections;
    }

    /// <summary>
    /// After the reference shortcut, the order number is compared ordinally by string.Equals. The
    /// cable data goes through the default equality comparer and the axis dictionary through
    /// DictionariesEqual.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is ValidateLineModuleInput other &&
               string.Equals(SelectedConverterOrderNumber, other.SelectedConverterOrderNumber) &&
               ObjectExtensions.ObjectsEqual(LineModuleData, other.LineModuleData) &&
               ObjectExtensions.ObjectsEqual(ConfigInputBuilder, other.ConfigInputBuilder) &&
               ObjectExtensions.ObjectsEqual(DcLinkDataInput, other.DcLinkDataInput) &&
               EqualityComparer<ICableDataForLineModule>.Default.Equals(CableDataForLineModule, other.CableDataForLineModule) &&
               ObjectExtensions.DictionariesEqual(CombiAssignedAxisIds, other.CombiAssignedAxisIds) &&
               ObjectExtensions.ObjectsEqual(MotorModuleDataForLineModuleCombi, other.MotorModuleDataForLineModuleCombi) &&
               NumberOfParallelConnections == other.NumberOfParallelConnections;
    }

    /// <summary>
    /// The axis dictionary is left out of the hash, so inputs that differ only in slot assignments
    /// share a hash code and are separated by Equals.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(SelectedConverterOrderNumber, LineModuleData, ConfigInputBuilder, DcLinkDataInput, CableDataForLineModule,
            MotorModuleDataForLineModuleCombi, NumberOfParallelConnections);

    /// <summary>
    /// The dictionary gets a new instance with the same entries, or stays null. The order number
    /// string is shared, and all other members go through CloneSafe.
    /// </summary>
    public override ValidateLineModuleInput Clone() =>
        new(SelectedConverterOrderNumber, LineModuleData.CloneSafe(), ConfigInputBuilder.CloneSafe(), DcLinkDataInput.CloneSafe(),
            CableDataForLineModule.CloneSafe(), CombiAssignedAxisIds != null ? new Dictionary<string, CombiSlotType>(CombiAssignedAxisIds) : null,
            MotorModuleDataForLineModuleCombi.CloneSafe(), NumberOfParallelConnections);
}
