/*
 * Holds one fixed Guid key, SelectedDevice, as a read-only context identifier.
 */
using System;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public static class ContextValues
    {
        public static readonly Guid SelectedDevice = new Guid("BDEB6613-2E5D-49EF-94FA-0C55BD7CB776");
    }
}
