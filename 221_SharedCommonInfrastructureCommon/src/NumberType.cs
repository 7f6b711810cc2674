/*
 * Whether a numeric value is a double or an integer.
 */
namespace Shared.Common.Infrastructure.Commons;

public enum NumberType
{
    Double,
    Integer
}
