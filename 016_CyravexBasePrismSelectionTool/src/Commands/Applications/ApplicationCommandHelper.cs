/*
 * Starts a URL through ProcessHelper. If that throws, it logs a warning that wraps the exception
 * with the URL instead of rethrowing it.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public static class ApplicationCommandHelper
    {
        public static void StartUrl( string url )
        {
            try
            {
                ProcessHelper.StartProcess( url );
            }
            catch ( Exception ex )
            {
                Logging.GLog.Warning( "ApplicationCommandHelper", new Exception( "Could not start " + url, ex ), url );
            }
        }
    }
}
