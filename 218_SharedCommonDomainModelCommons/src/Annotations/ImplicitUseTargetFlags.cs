using System;

namespace Shared.Common.DomainModel.Commons.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly when marked with MeansImplicitUse or UsedImplicitlyAttribute
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Same as Itself (1), so only the marked entity counts as used and its members do not.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Only the marked entity itself is considered used.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of entity marked with attribute are considered used
        /// </summary>
        Members = 2,

        /// <summary>
        /// Entity marked with attribute and all its members considered used
        /// </summary>
        WithMembers = Itself | Members
    }
}
