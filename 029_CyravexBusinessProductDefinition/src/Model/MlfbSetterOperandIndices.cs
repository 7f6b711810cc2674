/*
 * Pins the index operand to 0 and the character operand to 1 when cast to int.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum MlfbSetterOperandIndices
{
    MlfbIndexOperand = 0,
    CharacterOperand = 1
}
