using System.ComponentModel.DataAnnotations;
using System.Resources;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension class for the enumeration <see cref="ArticleAtConnectionType"/>.
    /// </summary>
    public static class ArticleAtConnectionTypeEnumExtension
    {
        /// <summary>
        /// Determines whether an element of connection type <see cref="ArticleAtConnectionType"/> is relevant for a given extension cable count.
        /// </summary>
        /// <param name="articleAtConnectionType">optional parameter for an element with the selected <see cref="ArticleAtConnectionType"/>.</param>
        /// <param name="extensionCount">the count of extension cables.</param>
        /// <returns><c>true</c> if the element is relevant for a given extension cable count; otherwise, <c>false</c>.</returns>
        public static bool IsExtensionRelevant(this ArticleAtConnectionType articleAtConnectionType, int extensionCount)
        {
            // Thresholds are cumulative: with extensionCount 2, the first and second extension
            // cables are relevant, the third and fourth are not. Any other type returns false
            // whatever the count.
            return articleAtConnectionType switch
            {
                ArticleAtConnectionType.FirstExtensionCable => extensionCount >= 1,
                ArticleAtConnectionType.SecondExtensionCable => extensionCount >= 2,
                ArticleAtConnectionType.ThirdExtensionCable => extensionCount >= 3,
                ArticleAtConnectionType.FourthExtensionCable_deprecated => extensionCount >= 4,
                _ => false
            };
        }

        /// <summary>
        /// Determines whether an element of connection type <see cref="ArticleAtConnectionType"/> is relevant for the DriveCliq topology.
        /// </summary>
        /// <returns><c>true</c> if the element is relevant for the DriveCliq topology; otherwise, <c>false</c>.</returns>
        public static bool IsDriveCliqRelevant(this ArticleAtConnectionType articleAtConnectionType)
        {
            // Only the types listed here count; any value added to the enum is false until it is
            // added to this switch.
            return articleAtConnectionType switch
            {
                ArticleAtConnectionType.BasicDriveCliQCable => true,
                ArticleAtConnectionType.FirstExtensionDriveCliQCable => true,
                ArticleAtConnectionType.SecondExtensionDriveCliQCable => true,
                ArticleAtConnectionType.ThirdExtensionDriveCliQCable => true,
                ArticleAtConnectionType.MountingComponentDriveCLiQ => true,
                ArticleAtConnectionType.CabinetBushingDriveCliQ => true,
                ArticleAtConnectionType.CouplerDriveCliQ => true,
                _ => false
            };
        }

        /// <summary>
        /// Determines whether an element of connection type <see cref="ArticleAtConnectionType"/> is a DriveCliq cable.
        /// </summary>
        /// <returns><c>true</c> if the element is a DriveCliq cable; otherwise, <c>false</c>.</returns>
        public static bool IsDriveCliqCable(this ArticleAtConnectionType articleAtConnectionType)
        {
            // A separate set from IsDriveCliqRelevant: neither method returns true for any type
            // the other accepts.
            return articleAtConnectionType is ArticleAtConnectionType.DriveCliQ
                or ArticleAtConnectionType.IntegratedDriveCliQCable
                or ArticleAtConnectionType.DriveCliQ14Pin12Pin;
        }
    }
}
