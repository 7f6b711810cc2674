namespace Cyravex.Reflection
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Extension helpers that read metadata attributes and the version from an assembly.
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Compares the assembly version of the given assembly to the given assembly version string
        /// </summary>
        /// <param name="assembly">Assembly whose version needs to be compared</param>
        /// <param name="version">The version string in the form of "1.0.0"</param>
        /// <returns>-1 if the given assembly version is less than the version string, 0 if they are equal, or 1 if the given assembly version is greater than the version string</returns>
        public static int CompareVersionTo(this Assembly assembly, string version)
        {
            return AssemblyHelper.CompareVersions(assembly.GetAssemblyVersion(), version);
        }

        /// <summary>
        /// Get Company attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyCompany(this Assembly assembly)
        {
            // Passing false for inherit is required by the API and has no effect for assemblies.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

            // A value is returned only when exactly one attribute is found; zero or several
            // attributes give an empty string.
            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyCompanyAttribute;

                // Guards against an unexpected element type; in that case the method falls through
                // to the empty result.
                if (castedAttribute != null)
                {
                    return castedAttribute.Company;
                }
            }

            // An empty string rather than null, so callers can use the result without a null
            // check.
            return String.Empty;
        }

        /// <summary>
        /// Get Copyright attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyCopyright(this Assembly assembly)
        {
            // Same pattern as the company lookup: exactly one attribute yields its value,
            // otherwise an empty string.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyCopyrightAttribute;

                if (castedAttribute != null)
                {
                    return castedAttribute.Copyright;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get Description attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyDescription(this Assembly assembly)
        {
            // Same pattern as the company lookup: exactly one attribute yields its value,
            // otherwise an empty string.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);

            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyDescriptionAttribute;

                if (castedAttribute != null)
                {
                    return castedAttribute.Description;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get File Version attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyFileVersion(this Assembly assembly)
        {
            // This is the file version attribute and can differ from the assembly version returned
            // by GetAssemblyVersion.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);

            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyFileVersionAttribute;

                if (castedAttribute != null)
                {
                    return castedAttribute.Version;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get Product attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyProduct(this Assembly assembly)
        {
            // Same pattern as the company lookup: exactly one attribute yields its value,
            // otherwise an empty string.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyProductAttribute;

                if (castedAttribute != null)
                {
                    return castedAttribute.Product;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get Title attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyTitle(this Assembly assembly)
        {
            // Same pattern as the company lookup: exactly one attribute yields its value,
            // otherwise an empty string.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyTitleAttribute;

                if (castedAttribute != null)
                {
                    return castedAttribute.Title;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get Trademark attribute from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyTrademark(this Assembly assembly)
        {
            // Same pattern as the company lookup: exactly one attribute yields its value,
            // otherwise an empty string.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), false);

            if (attributes.Length == 1)
            {
                var castedAttribute = attributes[0] as AssemblyTrademarkAttribute;

                if (castedAttribute != null)
                {
                    return castedAttribute.Trademark;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get version number from given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static string GetAssemblyVersion(this Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }
    }
}
