/*
 * Names five logical operators, And through Not; And is value 0 and the default.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum LogicalOperators
{
    And,
    Or,
    Nand,
    Nor,
    Not
}
