using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core
{
    /// <summary>
    /// Key names that the configuration wizard reads from its property sets.
    /// </summary>
    public struct ConfigurationWizardConstants
    {
        /// <summary>
        ///     Struct that contains all constants for the GeneralProperties of the ConfigurationWizard.
        /// </summary>
        public struct GeneralProperties
        {
            /// <summary>
            ///     Constants definition for the property keys which can be used.
            /// </summary>
            public struct Keys
            {
                public const string Active = "Active";

                public const string Id = "Id";

                public const string Name = "Name";

                public const string Visible = "Visible";

                public const string Selected = "Selected";

                public const string IsHidden = "IsHidden";

                public const string Text = "Text";

                public const string Description = "Description";

                public const string Status = "Status";

                /// <summary>
                /// Status values are lower case while key names are Pascal case, so string
                /// comparisons against them must match that case.
                /// </summary>
                public const string StatusIncomplete = "incomplete";

                public const string StatusUndefined = "undefined";
                public const string BackgroundColor = "BackgroundColor";
            }
        }

        /// <summary>
        ///     Struct that contains all constants for the ProductDefinitionProperties of the ConfigurationWizard.
        /// </summary>
        public struct ProductDefinitionProperties
        {
            /// <summary>
            ///     Constants definition for the property keys which can be used.
            /// </summary>
            public struct Keys
            {
                public const string SelectionType = "SelectionType";
            }
        }

        /// <summary>
        ///     Struct that contains all constants for the GroupProperties of the ConfigurationWizard.
        /// </summary>
        public struct GroupProperties
        {
            /// <summary>
            ///     Constants definition for the property keys which can be used.
            /// </summary>
            public struct Keys
            {
                /// <summary>
                /// OptionProperties has the same IsSubGroup key, so the same name is used at group
                /// and option level.
                /// </summary>
                public const string IsSubGroup = "IsSubGroup";

                public const string ProductType = "ProductType";

                public const string IsAssistentType = "IsAssistentType";
            }
        }

        /// <summary>
        ///     Struct that contains all constants for the OptionProperties of the ConfigurationWizard.
        /// </summary>
        public struct OptionProperties
        {
            /// <summary>
            ///     Constants definition for the property keys which can be used.
            /// </summary>
            public struct Keys
            {
                /// <summary>
                /// Whether an option may be left without a selected item.
                /// </summary>
                public const string AllowEmptyItem = "AllowEmptyItem";
                public const string GraphicContent = "GraphicContent";

                public const string GraphicPath = "GraphicPath";

                public const string IconType = "IconType";

                public const string InfoUrl = "InfoUrl";

                public const string UrlText = "UrlText";

                public const string IsSubGroup = "IsSubGroup";

                public const string MaxValue = "MaxValue";

                public const string MinValue = "MinValue";

                public const string ShowTechnicalCompare = "ShowTechnicalCompare";

                public const string SelectionMode = "SelectionMode";

                public const string StepSize = "StepSize";

                public const string Value = "Value";

                /// <summary>
                /// X1, X2, Y1 and Y2 are read as separate keys, so one cannot be renamed on its
                /// own.
                /// </summary>
                public const string X1 = "X1";
                public const string X2 = "X2";
                public const string Y1 = "Y1";
                public const string Y2 = "Y2";
                public const string Required = "Required";
            }
        }

        /// <summary>
        /// Numbering starts at 1, so default(AdditionalInfoTypes), which is 0, matches no member.
        /// </summary>
        public enum AdditionalInfoTypes
        {
            OptionDescription = 1,
            TechnicalCompare = 2
        }
        #region ArticleProperties

        /// <summary>
        ///     Struct that contains all constants for the ArticleProperties of the ConfigurationWizard.
        /// </summary>
        public struct ArticleProperties
        {
            /// <summary>
            ///     Constants definition for the property keys which can be used.
            /// </summary>
            public struct Keys
            {

                public const string DefinedInProductFamily = "DefinedInProductFamily";

                public const string Delivery = "Delivery";

                public const string Type = "Type";

                public const string TextId = "TextId";

                public const string ShowTechnicalCompare = "ShowTechnicalCompare";
            }
        }

        #endregion ArticleProperties
    }

    #region Constants
    /// <summary>
    ///     Struct that contains all constants for the option selection modes of the ConfigurationWizard.
    /// </summary>
    public struct OptionSelectionModes
    {
        /// <summary>
        /// Selection modes are compared as strings, so the text must stay exactly as written.
        /// </summary>
        public const string Single = "Single";

        public const string Multi = "Multi";

        public const string SingleCount = "SingleCount";

        public const string MultiCount = "MultiCount";
    }

    /// <summary>
    ///     Struct that contains all constants for the option short types of the ConfigurationWizard.
    /// </summary>
    public struct OptionShortTypes
    {
        public const string Boolean = "Boolean";

        public const string Text = "Text";

        public const string Number = "Number";

        public const string List = "List";

        public const string Article = "Article";

        public const string Header = "Header";

        public const string Information = "Information";

        public const string Graphic = "Graphic";
    }
    #endregion Constants
}
