/*
 * Names the two directions a move can take, Up (0) and Down (1).
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum Move
{
    Up,
    Down
}
