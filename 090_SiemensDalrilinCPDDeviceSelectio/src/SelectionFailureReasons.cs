namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Text;
    using Siemens.Dalrilin.CPD.Common;

    /// <summary>
    /// Collects the reasons why a device selection found no result, in the order they were added.
    /// </summary>
    public class SelectionFailureReasons
    {
        /// <summary>
        /// Gets a list of reasons 
        /// </summary>
        public IList<OneReason> Reasons { get; private set; }

        /// <summary>
        /// Gets a boolean that indicates whether any reason is included in the list
        /// </summary>
        public bool HasFailureReason
        {
            get { return this.Reasons.Count > 0; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFailureReasons"/> class. Defining if the device selection fails and the corresponding reason 
        /// </summary>
        public SelectionFailureReasons()
        {
            this.Reasons = new List<OneReason>();
        }

        /// <summary>
        /// Adds a reason
        /// </summary>
        /// <param name="reasonNoResult">reason (enum)</param>
        /// <param name="productGroup">productGroup</param>
        /// <param name="info1">information 1</param>
        /// <param name="info2">information 2</param>
        public void AddReason(ReasonNoResult reasonNoResult, string productGroup = "", object info1 = null, object info2 = null)
        {
            OneReason reason = new OneReason (reasonNoResult, productGroup, info1, info2);

            this.Reasons.Add(reason);
        }

        /// <summary>
        /// Adds a reason
        /// </summary>
        /// <param name="oneReason">reason object</param>
        public void AddReason(SelectionFailureReasons.OneReason oneReason)
        {
            // A null reason is dropped silently.
            if (null != oneReason)
            {
                this.Reasons.Add(oneReason);
            }
        }

        /// <summary>
        /// Converts list of reasons to string
        /// </summary>
        /// <returns>list of reasons string</returns>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            foreach (var oneReason in this.Reasons)
            {
                str.AppendLine(oneReason.ToString()); 
            }

            return str.ToString();
        }

        /// <summary>
        /// Handles reason for no device selection
        /// </summary>
        public class OneReason
        {
            /// <summary>
            /// Gets or sets the reason
            /// </summary>
            public ReasonNoResult ReasonNoResult
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the message info 1
            /// </summary>
            public object MessageInfo1
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the message info 2
            /// </summary>
            public object MessageInfo2
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the ProductGroup
            /// </summary>
            public string ProductGroup
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the model, i.e. ILogic or IProject, if available.
            /// </summary>
            public object Model
            {
                get;
                set;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="OneReason"/> class. 
            /// </summary>
            /// <param name="reasonNoResult">The reason for the selection failure</param>
            /// <param name="productGroup">The error group</param>
            /// <param name="info1">Information1</param>
            /// <param name="info2">Information2</param>
            /// <param name="model">Aggregates all the infromations</param>
            public OneReason(ReasonNoResult reasonNoResult, string productGroup = "", object info1 = null, object info2 = null, object model = null)
            {
                this.ReasonNoResult = reasonNoResult;
                this.ProductGroup = productGroup;
                this.MessageInfo1 = info1;
                this.MessageInfo2 = info2;
                this.Model = model;
            }

            /// <summary>
            /// Converts the reasons to string 
            /// </summary>
            /// <returns>converted string</returns>
            public override string ToString()
            {
                return $"Reason={this.ReasonNoResult}, ProductGroup={this.ProductGroup}, info1={this.MessageInfo1}, info2={this.MessageInfo2}";
            }

            /// <summary>
            /// Gets the translated text( as string ) of the reason ( how ever it is available)
            /// </summary>
            /// <param name="textProvider">Different implementations for text provider</param>
            /// <returns>Translated text string</returns>
            public string ToTranslatedUIString(ITextProvider textProvider)
            {
                // The product group falls back to its untranslated key when the provider returns
                // null.
                ArgumentValidator.AssertNotNull(() => textProvider);

                // In case that there is no translated product group string  the productGroup property has the same value. If there is a 
                // translated string (to avoid) then the prouctGroup has the error group as the same way as the  textProvider returns the 
                // translated string for the product group with default language (en-US)  
                string productGroup = textProvider.GetText(this.ProductGroup) ?? this.ProductGroup;
                object messageInfo1 = GetParameterForTranslation(this.MessageInfo1, textProvider);
                object messageInfo2 = GetParameterForTranslation(this.MessageInfo2, textProvider);
                string reason = textProvider.GetText(EnumUtility.GetDescription(this.ReasonNoResult));
                // A reason without a translation yields null, so callers must handle a missing
                // text.
                if (string.IsNullOrEmpty(reason))
                {
                    return null;
                }

                // Placeholders in the reason text are {0} info1, {1} info2 and {2} product group,
                // formatted with the provider's current culture.
                string retVal = string.Format(textProvider.GetCurrentCulture(), reason, messageInfo1, messageInfo2, productGroup);

                return retVal;
            }
            
            private object GetParameterForTranslation(object messageInfo, ITextProvider textProvider)
            {
                object retVal;
                // Only strings and enums are translated, enums by their name; other objects pass
                // through unchanged for string.Format to render.
                switch (messageInfo)
                {
                    case string messageAsString:
                        retVal = textProvider.GetText(messageAsString) ?? messageAsString;
                        break;
                    case System.Enum messageAsEnum:
                        retVal = textProvider.GetText(messageAsEnum.ToString()) ?? messageAsEnum.ToString();
                        break;
                    default:
                        retVal = messageInfo;
                        break;
                }

                return retVal;
            }
        }
    }
}
