/*
 * Gathers the XML attribute and element names for technical structures as string constants,
 * grouped into nested Attribute and Node structs that carry no instance data.
 */
namespace Cyravex.Business.ValueObjects
{
    public struct TechnicalStructureXml
    {
        #region Properties

        /// <summary>
        /// XML names are case-sensitive, and ExternalId is capitalized while the other attribute
        /// names start lower case, so use these constants rather than retyping them.
        /// </summary>
        public struct Attribute
        {
            public const string Tak = "tak";

            public const string UsageBinary = "usageBinary";

            public const string Ind = "ind";

            public const string Id = "id";

            public const string ExternalId = "ExternalId";
        }

        public struct Node
        {
            public const string Block = "Block";

            public const string NumericRange = "NumericRange";

            /// <summary>
            /// Starts lower case unlike the other element names, so exact matching needs this
            /// spelling.
            /// </summary>
            public const string NumericRangeItem = "numericRangeItem";

            public const string HeadingFree = "HeadingFree";

            public const string Remark = "Remark";

            public const string FeatureText = "FeatureText";

            public const string FeatureCommercialText = "FeatureCommercialText";

            public const string FeatureBool = "FeatureBool";

            public const string FeatureNumeric = "FeatureNumeric";

            public const string FeatureCommercialNumeric = "FeatureCommercialNumeric";

            public const string Heading = "Heading";

            public const string ExternalIdGroup = "ExternalIdGroup";
        }

        #endregion Properties
    }
}
