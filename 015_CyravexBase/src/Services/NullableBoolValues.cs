/*
 * Three-state bool: Null is 0, True is 1 and False is 2, which does not match bool's 0/1.
 */
namespace Cyravex.Base.Services;

public enum NullableBoolValues
{
    Null,
    True,
    False
}
