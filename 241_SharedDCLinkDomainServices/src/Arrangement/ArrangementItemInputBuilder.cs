/*
 * Builds an ArrangementItemInput step by step: each With call writes one value into the single
 * input object the builder creates, then returns the builder so calls can be chained. Build
 * returns that same object, not a copy. Later With calls therefore still change an input that was
 * already handed out, and repeated Build calls return the same reference.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Fluent builder of an <see cref="ArrangementItemInput"/>; every With* sets one value, Build hands
/// out the input.
/// </summary>
public sealed class ArrangementItemInputBuilder
{
    /// <summary>
    /// Created once per builder and never replaced. The type setters write through TypeInfo, so
    /// they need TypeInfo to be non-null once the input has been constructed.
    /// </summary>
    private readonly ArrangementItemInput _input = new();

    public ArrangementItemInputBuilder WithMainType(ArrangementItemType mainType) { _input.TypeInfo.MainType = mainType; return this; }

    /// <summary>
    /// Accepts any enum value as Enum, or null, and does not check the sub-type against the main
    /// type.
    /// </summary>
    public ArrangementItemInputBuilder WithSubType(Enum? subType) { _input.TypeInfo.SubType = subType; return this; }

    public ArrangementItemInputBuilder WithTypeOfConstruction(TypeOfConstruction typeOfConstruction) { _input.TypeInfo.TypeOfConstruction = typeOfConstruction; return this; }

    public ArrangementItemInputBuilder WithId(string id) { _input.Id = id; return this; }

    public ArrangementItemInputBuilder WithName(string name) { _input.Name = name; return this; }

    public ArrangementItemInputBuilder WithBaseTypeOrderNumber(string orderNumber) { _input.BaseTypeOrderNumber = orderNumber; return this; }

    public ArrangementItemInputBuilder WithControlElectronics(string controlElectronics) { _input.ControlElectronics = controlElectronics; return this; }

    /// <summary>
    /// Passing null clears a custom width that was set earlier.
    /// </summary>
    public ArrangementItemInputBuilder WithCustomWidth(double? width) { _input.CustomWidth = width; return this; }

    public ArrangementItemInputBuilder WithBrakingResistor(string brakingResistor) { _input.BrakingResistor = brakingResistor; return this; }

    public ArrangementItemInputBuilder WithConnectedId(string connectedId) { _input.ConnectedId = connectedId; return this; }

    public ArrangementItemInputBuilder WithLineModuleConfigItemProvider(ILineModuleConfigItemProvider provider) { _input.LineModuleConfigItemProvider = provider; return this; }

    public ArrangementItemInputBuilder WithAssignedIds(IEnumerable<string> assignedIds) { _input.AssignedIds = assignedIds; return this; }

    public ArrangementItemInputBuilder WithCombiSlotType(CombiSlotType combiSlotType) { _input.CombiSlotType = combiSlotType; return this; }

    public ArrangementItemInputBuilder WithLineModuleArticleContainerIds(IEnumerable<string> ids) { _input.LineModuleArticleContainerIds = ids; return this; }

    public ArrangementItemInputBuilder WithTerminalAdapterPosition(TerminalAdapterPosition? position) { _input.TerminalAdapterPosition = position; return this; }

    /// <summary>
    /// The terminal adapter positions of the item's article containers (line modules).
    /// </summary>
    public ArrangementItemInputBuilder WithTerminalAdapterPosition(IReadOnlyDictionary<string, TerminalAdapterPosition> positions) { _input.TerminalAdapterPositions = positions; return this; }

    public ArrangementItemInputBuilder WithCsmDataProviderInput(CsmDataProviderInput csmDataProviderInput) { _input.CsmDataProviderInput = csmDataProviderInput; return this; }

    /// <summary>
    /// Passing null clears a creation time that was set earlier.
    /// </summary>
    public ArrangementItemInputBuilder WithCreationTime(DateTime? creationTime) { _input.CreationTime = creationTime; return this; }

    public ArrangementItemInput Build() => _input;
}
