/*
 * For one DC-link ID, returns its dimensioning calculators in a string-keyed dictionary.
 */
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.Infrastructure.Factories.Interfaces;

public interface IConverterDimensioningCalculatorForDcLinkFactory
{
    Dictionary<string, IConverterDimensioningCalculatorForDcLink> CreateForDcLink(string dcLinkId);
}
