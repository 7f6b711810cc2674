/*
 * A bare Exception subtype whose constructors pass any message and cause straight to the base
 * class.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense
{
    public class AboutLicenseException : Exception
    {
        public AboutLicenseException()
        {
        }

        public AboutLicenseException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception reachable as InnerException.
        /// </summary>
        public AboutLicenseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
