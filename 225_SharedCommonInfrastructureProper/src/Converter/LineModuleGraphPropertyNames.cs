/*
 * Property names for a line module: its construction type, combination slot and filter data,
 * transformer windings and parallel connections.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Converter;

public static class LineModuleGraphPropertyNames
{
    public const string TypeOfConstruction = "TypeOfConstruction";
    public const string CombiAssignmentSlot = "CombiAssignmentSlot";
    /// <summary>
    /// The key ends in "Momo", which differs from the constant name.
    /// </summary>
    public const string CombiAssignmentSlotOriginalMotorModule = "CombiAssignmentSlotMomo";
    public const string CombiInternalMotorModuleOrderNumber = "CombiInternalMotorModuleOrderNumber";
    public const string CombiFilterSettings = "CombiFilterSettings";
    public const string NumberOfTransformerWinding = "NumberOfTransformerWinding";
    /// <summary>
    /// The value is spelled differently from the constant name. Use the constant rather than a
    /// retyped key.
    /// </summary>
    public const string NumberOfParallelConnections = "NumberOfParallelConnenctions";
}
