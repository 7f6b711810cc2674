/*
 * Three severity levels, ordered by value: Ok 0, Warning 1, Error 2.
 */
namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects
{
    public enum ErrorStatus
    {
        Ok,
        Warning,
        Error
    }
}
