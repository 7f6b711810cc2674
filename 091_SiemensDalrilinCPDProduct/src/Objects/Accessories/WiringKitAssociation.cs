/*
 * One parsed wiring kit table row: regex patterns for the contactors, the kit and its extra parts,
 * and the flag WiringKitCreator reports for standalone support compatibility.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class WiringKitAssociation {
    public string Contactor1 { get; set; }

    public string StarContactor { get; set; }

    public string WiringKit { get; set; }

    public IReadOnlyList<string> WiringKitAccessories { get; set; }

    public bool LinkModulePossible { get; set; }
}
}
