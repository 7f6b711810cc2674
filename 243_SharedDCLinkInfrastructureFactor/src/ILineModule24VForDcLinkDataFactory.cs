/*
 * For a line module ID, yields its active interface and voltage sensing module entries as
 * sequences.
 */
namespace Shared.DCLink.Infrastructure.Factories.Interfaces;

public interface ILineModule24VForDcLinkDataFactory
{
    IEnumerable<LineModule24VAimForDcLink> GetActiveInterfaceModulesForDcLink(string lineModuleId);
    IEnumerable<LineModule24VVsmForDcLink> GetVoltageSensingModulesForDcLink(string lineModuleId);
}
