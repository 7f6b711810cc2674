/*
 * Motor module node that only forwards its object id to SizerConverter.
 */
namespace Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;

using System;

public class SizerMotorModule : SizerConverter
{
    public SizerMotorModule(String objectId) : base(objectId)
    {
    }
}
