namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

/// <summary>
/// Dynamic data of one physical together with its extreme points.
/// </summary>
public interface IDynamicDataSource : IDynamicData, IExtremaInfo
{
}
