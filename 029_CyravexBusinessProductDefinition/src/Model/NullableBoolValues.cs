/*
 * Three-state boolean where Null is value 0, so default(NullableBoolValues) is Null.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum NullableBoolValues
{
    Null,
    True,
    False
}
