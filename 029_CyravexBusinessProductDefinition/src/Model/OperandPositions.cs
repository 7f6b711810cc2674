namespace Cyravex.Business.ProductDefinition.Model;

public enum OperandPositions
{
    Left,
    Right
}
