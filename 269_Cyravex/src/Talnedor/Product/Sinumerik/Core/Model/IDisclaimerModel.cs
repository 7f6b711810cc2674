/*
 * Holds whether the disclaimer has been accepted, and callers can both read and write it.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    public interface IDisclaimerModel
    {
        bool DisclaimerAccepted { get; set; }
    }
}
