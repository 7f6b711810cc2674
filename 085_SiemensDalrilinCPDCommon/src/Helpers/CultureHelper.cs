/*
 * Switches the current culture to the invariant culture until the returned object is disposed,
 * which restores the culture that was active before; wrap culture-sensitive parsing or formatting
 * in a using block.
 */
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Common.Helpers;

public static class CultureHelper
{
    public static IDisposable UseInvariantCultureAsCurrentCulture()
    {
        return new InvariantCultureScope();
    }

    private sealed class InvariantCultureScope : IDisposable
    {
        private readonly CultureInfo m_PreviousCulture;

        public InvariantCultureScope()
        {
            m_PreviousCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = m_PreviousCulture;
        }
    }
}
