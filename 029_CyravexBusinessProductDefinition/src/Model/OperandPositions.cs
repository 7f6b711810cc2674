namespace Cyravex.Business.ProductDefinition.Model;

public enum OperandPositions
{
    Left,
    Right,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Destination
}
