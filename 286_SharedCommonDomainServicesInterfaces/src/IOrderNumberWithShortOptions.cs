namespace Shared.Common.DomainServices.Interfaces;

/// <summary>
/// An order number together with its short options (as the motor data providers hand them to the
/// converter and axis checks).
/// </summary>
public interface IOrderNumberWithShortOptions
{
    string Ordernumber { get; }

    string ShortOptions { get; }
}
