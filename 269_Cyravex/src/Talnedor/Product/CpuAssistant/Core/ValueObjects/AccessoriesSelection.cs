/*
 * Mutable holder for chosen accessory identifiers and named string properties, both starting empty
 * rather than null.
 */
namespace Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;

using System.Collections.Generic;
using System.Linq;

public class AccessoriesSelection
{
    public AccessoriesSelection()
    {
    }

    public IEnumerable<string> Accessories { get; set; } = Enumerable.Empty<string>();

    public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();
}
