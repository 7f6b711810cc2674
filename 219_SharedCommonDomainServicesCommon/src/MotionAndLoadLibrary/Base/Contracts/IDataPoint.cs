/*
 * A mutable point with double X and Y coordinates.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

public interface IDataPoint
{
    double X { get; set; }

    double Y { get; set; }
}
