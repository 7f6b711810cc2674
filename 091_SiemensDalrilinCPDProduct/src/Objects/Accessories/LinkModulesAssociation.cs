/*
 * Pairs a circuit breaker and contactor with a link module and its accessory for the listed start
 * types; MaxCurrent is kept as text.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class LinkModulesAssociation {
    public string CircuitBreaker { get; set; }

    public string Contactor { get; set; }

    public IReadOnlyCollection<StartType> SupportedStartTypes { get; set; }

    public string MaxCurrent { get; set; }

    public string LinkModule { get; set; }

    public string LinkModuleAccessory { get; set; }
}
}
