/*
 * One row matching a circuit breaker and contactor to a mounting kit, with link module data and a
 * maximum current kept as text.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class MountingKitAssociation
    {
        public string CircuitBreaker { get; set; }

        public string Contactor { get; set; }

        public string MountingKit { get; set; }

        public string MaxCurrent { get; set; }

        public string LinkModule { get; set; }

        public string LinkModuleAccessory { get; set; }
    }
}
