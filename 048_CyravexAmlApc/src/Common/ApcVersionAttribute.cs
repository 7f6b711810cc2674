/*
 * Marks a class with the ApcVersion it belongs to; every V100 model class here carries
 * ApcVersion.V100.
 */
namespace Cyravex.Aml.Apc.Common
{
    /// <summary>
    /// Attribut für die ApcVersion
    /// </summary>
    internal class ApcVersionAttribute : System.Attribute
    {
        public ApcVersionAttribute(ApcVersion apcVersion)
        {
            ApcVersion = apcVersion;
        }

        public ApcVersion ApcVersion { get; }
    }
}
