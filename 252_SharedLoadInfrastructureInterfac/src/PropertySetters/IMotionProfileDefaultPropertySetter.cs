/*
 * Fills in default stored properties for a device, identified by id, according to a ModelType.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.Infrastructure.Interfaces.PropertySetters;

public interface IMotionProfileDefaultPropertySetter
{

    void SetDefaultProperties(string deviceId, ModelType modelType);
}
