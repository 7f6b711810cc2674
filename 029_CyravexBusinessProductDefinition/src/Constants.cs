/*
 * Groups the string keys and names used across the product definition into nested structs that
 * hold only constants, so callers write qualified references such as Constants.Structure.Name
 * instead of repeating literals. Most values equal their identifiers; the ones that differ are
 * noted below, and any code matching keys sees only the string value, never the identifier. One
 * integer sentinel, IndexNotFound, sits among the strings.
 */
namespace Cyravex.Business.ProductDefinition
{
    /// <summary>
    /// Const values are copied into every assembly that reads them when that assembly is compiled,
    /// so changing a string here only takes effect elsewhere after the dependent code is rebuilt.
    /// </summary>
    public struct Constants
    {
        public struct GenericProperties
        {
            public const string UseUnpluggedArticlesForNetworking = "UseUnpluggedArticlesForNetworking";
            public const string HideInAssistent = "HideInAssistent";
            public const string DontCacheAccessoriesSelection = "DontCacheAccessoriesSelection";
            public const string Image = "Image";
            public const string TextShort = "TextShort";
            public const string IsBaseArticle = "IsBaseArticle";
            public const string CompareOperator = "CompareOperator";

            /// <summary>
            /// -1 lies outside every valid zero-based index, so a search result equal to it cannot
            /// be mistaken for position 0 or later.
            /// </summary>
            public const int IndexNotFound = -1;
        }

        /// <summary>
        /// Holds performance-related keys, names of option lists and properties, delivery and
        /// factory flag keys, and the default ordering action name.
        /// </summary>
        public struct IpcStructures
        {
            public const string PerformanceAssistantOption = "PerformanceAssistantOption";
            public const string PerformanceFactor = "PerformanceFactor";
            public const string PerformanceGroup = "PerformanceGroup";
            public const string PerformanceFactorIsPureCoefficient = "PerformanceFactorIsPureCoefficient";
            public const string PerformanceFactorIsReciprocal = "PerformanceFactorIsReciprocal";
            public const string PerformanceFactorIsInverse = "PerformanceFactorIsInverse";

            /// <summary>
            /// The identifier ends in OptionList but the key text is InvalidMlfbTexts; the four
            /// constants after it also carry texts shorter than their identifiers, so search for
            /// the text, not the name, when tracing where a key is used.
            /// </summary>
            public const string InvalidMlfbOptionList = "InvalidMlfbTexts";
            public const string PredefinedComponentNamesOptionList = "PredefinedComponentNames";
            public const string MapAssistantToTypeOptionName = "MapAssistantToType";
            public const string AssistantGroupName = "Assistant";
            public const string IsNewProperty = "IsNew";

            public const string DeliveryTst = "DeliveryTst";
            public const string DeliveryPmd = "DeliveryPmd";
            public const string PreConfiguredOnly = "PreConfiguredOnly";
            public const string FactoryFlagAcus = "FactoryFlagAcus";
            public const string FactoryFlagSewc = "FactoryFlagSewc";
            public const string PassMarkRating = "PassMarkRating";
            public const string TrunkMlfb = "TrunkMlfb";
            public const string BasicEquipment = "BasicEquipment";
            public const string PriceCents = "PriceCents";
            public const string ZOptionsGroup = "ZOptionsGroup";
            public const string ZOptionMlfbSuffixProperty = "ZOptionMlfbSuffixProperty";
            /// <summary>
            /// The key text is OrderIpcArticle, which differs from the identifier.
            /// </summary>
            public const string DefaultOrderArticleConditionedActionName = "OrderIpcArticle";
        }

        /// <summary>
        /// Keys and group names for the Dalrilin product part.
        /// </summary>
        public struct Dalrilin
        {
            /// <summary>
            /// The Accessory and Module keys form two parallel sets of Closers, Openers and
            /// Switchers; adding a kind to one set leaves the other unchanged.
            /// </summary>
            public const string AccessoryClosersKey = "AccessoryClosersKey";
            public const string AccessoryOpenersKey = "AccessoryOpenersKey";
            public const string AccessorySwitchersKey = "AccessorySwitchersKey";
            /// <summary>
            /// The two selection group texts, AccessorySelection and MainArticleSelection, do not
            /// match their identifiers.
            /// </summary>
            public const string AccessorySelectionGroup = "AccessorySelection";
            public const string MainModuleSelectionGroup = "MainArticleSelection";

            public const string ModuleClosersKey = "ModuleClosersKey";
            public const string ModuleOpenersKey = "ModuleOpenersKey";
            public const string ModuleSwitchersKey = "ModuleSwitchersKey";

            public const string MaxAllowedClosers = "MaxAllowedClosers";
        }

        /// <summary>
        /// EuroCurrency holds the text Euro.
        /// </summary>
        public struct Strings
        {
            public const string EuroCurrency = "Euro";
        }

        /// <summary>
        /// Entries are kept in alphabetical order; two constants with the same text would still
        /// compile, so compare values when adding one.
        /// </summary>
        public struct Structure
        {
            public const string Active = "Active";
            public const string AdditionalType = "AdditionalType";
            public const string AssistantDefinitionPrefix = "AssistantDefinitionPrefix";
            public const string ConditionedActionType = "ConditionedActionType";
            public const string Count = "Count";
            public const string CurrentPriceCents = "CurrentPriceCents";
            public const string Default = "Default";
            public const string DefaultActive = "DefaultActive";
            public const string DefaultCount = "DefaultCount";
            public const string DefaultMlfb = "DefaultMlfb";
            public const string DefaultValue = "DefaultValue";
            public const string DefaultVisible = "DefaultVisible";
            public const string DefinedIn = "DefinedIn";
            public const string Delivery = "Delivery";
            public const string Description = "Description";
            public const string Internal = "Internal";
            public const string IsHidden = "IsHidden";
            public const string MappingMode = "MappingMode";
            public const string MaxValue = "MaxValue";
            public const string MinValue = "MinValue";
            public const string Mlfb = "Mlfb";
            public const string Name = "Name";
            public const string NetworkType = "NetworkType";
            public const string PlugTypeGroup = "PlugTypeGroup";
            public const string ProductType = "ProductType";
            public const string ProductTypeInformations = "ProductTypeInformations";
            public const string Selected = "Selected";
            public const string SelectionMode = "SelectionMode";
            public const string SetIndex = "SetIndex";
            public const string Sorting = "Sorting";
            public const string StepSize = "StepSize";
            public const string Template = "Template";
            public const string Text = "Text";
            public const string TextId = "TextId";
            public const string UserValue = "UserValue";
            public const string Value = "Value";
            public const string Visible = "Visible";
        }
    }
}
