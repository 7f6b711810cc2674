/*
 * Converter data lookups: string-keyed dictionaries per DC link or for the whole project, or one
 * entry per axis ID.
 */
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.Infrastructure.Factories.Interfaces;

public interface IConverterForDcLinkFactory
{
    Dictionary<string, IConverterDataForDclink> GetConverterDataConnectedToDcLink(string dcLinkId);

    Dictionary<string, IConverterDataForDclink> GetConverterDataUnderProject();

    IConverterDataForDclink GetConverterDataForDcLink(string axisId);
}
