/*
 * Navigation node for a converter device; the object id goes straight to SizerDevice.
 */
namespace Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;

using System;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

public class SizerConverter : SizerDevice
{
    public SizerConverter(String objectId) : base(objectId)
    {
    }
}
