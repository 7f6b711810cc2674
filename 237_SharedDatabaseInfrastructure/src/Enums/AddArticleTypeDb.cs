/*
 * Additional article kinds with upper-case DbString texts; values are implicit by position, so
 * TM120 is 11.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum AddArticleTypeDb
{
    [DbString("SMC10")] Smc10,
    [DbString("SMC20")] Smc20,
    [DbString("SMC30")] Smc30,
    [DbString("SMC40")] Smc40,
    [DbString("SME20")] Sme20,
    [DbString("SME25")] Sme25,
    [DbString("SME120")] Sme120,
    [DbString("SME125")] Sme125,
    [DbString("CONNECTOR")] Connector,
    /// <summary>
    /// The text ends in plural SOCKETS, while the member name is singular.
    /// </summary>
    [DbString("CONNECTOR_PINS_SOCKETS")] ConnectorPinsSocket,
    [DbString("OTHER")] Other,
    [DbString("TM120")] TM120
}
