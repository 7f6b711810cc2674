/*
 * Forwards log messages to an optional logger, so callers can pass null and run calculations
 * silently.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    public static class CableDimHelper
    {
        public static void CreateLogEntry(ICableDimensioningLogger logger, LogMessageArgs args)
        {
            if (logger != null)
            {
                logger.Log(args);
            }
        }
    }
}
