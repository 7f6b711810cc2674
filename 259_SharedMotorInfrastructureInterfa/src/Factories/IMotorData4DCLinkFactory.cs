/*
 * Declares a factory returning motor data in a string-keyed dictionary for a given DC link id.
 */
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface IMotorData4DCLinkFactory
    {
        Dictionary<string, IMotorData4DcLink> GetMotorDataConnectedToDcLink(string dcLinkId);
    }
}
