/*
 * Exposes the data points of the largest maximum and smallest minimum.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

public interface IExtremaInfo
{
    IDataPoint MaxMaximum { get; }

    IDataPoint MinMinimum { get; }
}
