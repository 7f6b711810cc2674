// Tells whether the code runs under a unit-test host (the device filters then work in their test mode).
using System;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public static class TestDetector
    {
        public static bool IsUnitTest { get; } = AppDomain.CurrentDomain.GetAssemblies()
            .Any(assembly => assembly.GetName().Name?.StartsWith("xunit", StringComparison.OrdinalIgnoreCase) == true);
    }
}
