using System.Collections.Generic;
using System.Text;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Shared.Common.Infrastructure.ConfigurationEngine.Resources;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Common.Infrastructure.ConfigurationEngine.DataObject
{
    /// <summary>
    /// Data of the order number
    /// </summary>
    internal class OrderNumberData : IOrderNumberData
    {
        /// <summary>
        /// Read-only once Editable is false; see the Quantity setter.
        /// </summary>
        private int _quantity;

        /// <summary>
        /// The definition of this OrderNumberDef, could differ from another definition
        /// </summary>
        public OrderNumberDef Def { get; }

        /// <summary>
        /// Get or sets the quantity
        /// </summary>
        public int Quantity
        {
            get => _quantity;
            set
            {
                // A locked order number still accepts the same value again, so reapplying an
                // unchanged quantity does not throw.
                if (!Editable)
                {
                    if (_quantity != value)
                    {
                        throw new Infrastructure.Exception.ConfigErrorException(string.Format(ConfigEngine.Error_OrderNumberChangeDuringGet, Def.Id));
                    }
                }

                _quantity = value;
            }
        }

        /// <summary>
        /// Consequences for changing the OrderNumberData, thrown by another definitions
        /// </summary>
        public IDictionary<string, object> Consequences { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Editable must be set to false, if the order numbers don't have to change
        /// </summary>
        public bool Editable { get; set; } = true;

        private readonly IDictionary<string, IArticlePart> _digits = new Dictionary<string, IArticlePart>();
        private readonly IDictionary<string, IArticlePart> _shortOptions = new Dictionary<string, IArticlePart>();

        /// <summary>
        /// DataObject for <see cref="OrderNumberDef"/>
        /// </summary>
        /// <param name="def">Definition of OrderNumberData</param>
        /// <param name="quantity">Quantity of OrderNumber</param>
        public OrderNumberData(OrderNumberDef def, int quantity)
        {
            Def = def;
            // Editable is true while the constructor runs, so the first assignment never throws.
            Quantity = quantity;
        }

        /// <summary>
        /// Converts this <see cref="OrderNumberDef"/> to a <see cref="OrderNumberWithQuantity"/>
        /// </summary>
        /// <returns><see cref="OrderNumberWithQuantity"/></returns>
        public OrderNumberWithQuantity ConvertToOrderNumber()
        {
            var digitsBuilder = new StringBuilder();
            var articleBuilder = new StringBuilder();
            string manufacturer = null;
            // Walks the option tree depth first; digits and article texts appear in that order,
            // and the last manufacturer text found wins.
            BuildOrderNumber(digitsBuilder, articleBuilder, ref manufacturer, Def.Options);

            var mlfbFormatter = new MlfbFormatter{Digits = digitsBuilder.ToString()};

            if (string.IsNullOrEmpty(mlfbFormatter.Digits))
            {
                // An order number without any digits converts to null, not to an empty order
                // number.
                return null;
            }

            // All short options, we found in options of this <see cref="OrderNumberDef"/>, will be added to the <see cref="MlfbFormatter"/>
            if (_shortOptions.Count > 0)
            {
                foreach (var part in _shortOptions.Values)
                {
                    if (part != null && !string.IsNullOrEmpty(part.Value))
                    {
                        mlfbFormatter.ShortOptions.Add(part.Value);
                    }
                }
            }

            // The default quantity of -1 is reported as 1.
            var quantity = Quantity == Constants.DefaultQuantity ? 1 : Quantity;
            return new OrderNumberWithQuantity(articleBuilder.ToString(), manufacturer, mlfbFormatter.ToString(), quantity);
        }

        private void BuildOrderNumber(StringBuilder digitsBuilder, StringBuilder articleBuilder, ref string manufacturer, IList<OptionDef> options)
        {
            foreach (var subOption in options)
            {
                // GetArticlePart never returns null, so every option, including unmapped ones,
                // adds an empty part.
                var part = GetArticlePart(subOption);
                if (part != null)
                {
                    if (subOption.Output == OutputType.Digit || subOption.Output == OutputType.DigitWithQuantity)
                    {
                        if (!string.IsNullOrEmpty(part.Value))
                        {
                            digitsBuilder.Append(part.Value);
                        }
                    }

                    // Parent options add no text of their own here; their text is reached through
                    // the ancestor they resolve to.
                    if (subOption.Output != OutputType.Parent)
                    {
                        if (!string.IsNullOrEmpty(part.ArticleText))
                        {
                            if (articleBuilder.Length > 0)
                            {
                                // Texts are joined with ", ", e.g. "Motor" and "Brake" give
                                // "Motor, Brake".
                                articleBuilder.Append(", ");
                            }
                            articleBuilder.Append(part.ArticleText);
                        }

                        if (!string.IsNullOrEmpty(part.ManufacturerText))
                        {
                            manufacturer = part.ManufacturerText;
                        }
                    }
                }

                // Sub-options are always visited, even when the parent contributes nothing.
                BuildOrderNumber(digitsBuilder, articleBuilder, ref manufacturer, subOption.SubOptions);
            }
        }

        /// <summary>
        /// Gets the part of an article (digit, short option) associated with the specified option
        /// </summary>
        /// <param name="def">The option</param>
        /// <returns>The part of an article associated with the specified option</returns>
        public IArticlePart GetArticlePart(OptionDef def)
        {
            // Can yield null if no ancestor has a non-Parent output, and then reading def.Output
            // throws.
            def = ResolveParentOutput(def);

            switch (def.Output)
            {
                case OutputType.Digit:
                case OutputType.DigitWithQuantity:
                    if (_digits.ContainsKey(def.Id))
                    {
                        return _digits[def.Id];
                    }

                    break;

                case OutputType.ShortOption:
                    if (_shortOptions.ContainsKey(def.Id))
                    {
                        return _shortOptions[def.Id];
                    }

                    break;
            }

            // Options that have no stored part get a new empty part, never null.
            return new ArticlePart();
        }

        /// <summary>
        /// Adds the specified value as the part of an article (digit, short option)
        /// </summary>
        /// <param name="def">The option</param>
        /// <param name="value">The value</param>
        /// <exception cref="Infrastructure.Exception.ConfigErrorException">Option for key {definitionId} must not change!</exception>
        public void AddArticlePart(OptionDef def, IArticlePart value)
        {
            // Resolving first makes a Parent option store its part under the id of the ancestor it
            // resolves to.
            def = ResolveParentOutput(def);

            // When order number are not editable, check if value has changed
            if (!Editable && GetArticlePart(def)?.Value != value?.Value)
            {
                // A short option could change, after order number is not editable
                if (def.Output != OutputType.ShortOption)
                {
                    throw new Infrastructure.Exception.ConfigErrorException(string.Format(ConfigEngine.Error_OrderNumberChangeDuringGet, Def.Id));
                }
            }

            // Parts for Quantity or None outputs are silently dropped.
            switch (def.Output)
            {
                case OutputType.Digit:
                case OutputType.DigitWithQuantity:
                    _digits[def.Id] = value;
                    break;

                case OutputType.ShortOption:
                    _shortOptions[def.Id] = value;
                    break;
            }
        }

        /// <summary>
        /// Removes the specified value as the part of an article (digit, short option)
        /// </summary>
        /// <param name="def">The option</param>
        /// <exception cref="Infrastructure.Exception.ConfigErrorException">Option for key {definitionId} must not change!</exception>
        public void RemoveArticlePart(OptionDef def)
        {
            // Unlike Add, this does not resolve Parent outputs, so a Parent option removes
            // nothing.
            switch (def.Output)
            {
                case OutputType.Digit:
                case OutputType.DigitWithQuantity:
                    // Removing a part that is absent is allowed even when locked.
                    if (!Editable && _digits.ContainsKey(def.Id))
                    {
                        throw new Infrastructure.Exception.ConfigErrorException(string.Format(ConfigEngine.Error_OrderNumberChangeDuringGet, Def.Id));
                    }

                    _digits.Remove(def.Id);
                    break;

                case OutputType.ShortOption:
                    if (!Editable && _shortOptions.ContainsKey(def.Id))
                    {
                        throw new Infrastructure.Exception.ConfigErrorException(string.Format(ConfigEngine.Error_OrderNumberChangeDuringGet, Def.Id));
                    }

                    _shortOptions.Remove(def.Id);
                    break;
            }
        }

        private OptionDef ResolveParentOutput(OptionDef def)
        {
            // ReSharper disable once InvertIf
            if (def.Output == OutputType.Parent)
            {
                // Climbs ancestors until one has a real output, e.g. Parent then Parent then Digit
                // resolves to the Digit option.
                var currentParent = def.Parent;

                while (currentParent != null && currentParent.Output == OutputType.Parent)
                {
                    currentParent = currentParent.Parent;
                }

                return currentParent;
            }
            return def;
        }

        /// <summary>
        /// Indicates whether the order number is empty or contains digits
        /// </summary>
        public bool IsEmpty()
        {
            // Short options alone do not make an order number non-empty.
            return _digits.Count <= 0;
        }

        /// <summary>
        /// Gets the length of all digits of OrderNumber
        /// </summary>
        public int DigitsLength()
        {
            var length = 0;

            foreach (var arctilePart in _digits.Values)
            {
                if (arctilePart != null)
                {
                    if (!string.IsNullOrEmpty(arctilePart.Value))
                    {
                        // Counts characters, e.g. parts "1A" and "234" give 5.
                        length += arctilePart.Value.Length;
                    }
                }
            }

            return length;
        }
    }
}
