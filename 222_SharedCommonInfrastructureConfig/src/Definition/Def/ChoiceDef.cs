/*
 * Immutable definition of one selectable choice within an option. It holds display, article and
 * manufacturer texts, the value it stands for, quantity settings and limits, a default input, and
 * the conditions and consequences attached to it. All values are fixed in the constructor. The
 * lists are stored as passed, so their contents can still change through the caller's references.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    public class ChoiceDef
    {
        public ChoiceDef(string id, TextDef text, TextDef articleText, TextDef manufacturerText, string value, bool isChecked, bool isDefault, string subOptionId, int quantity, QuantityField quantityField, int numMinimum, int numMaximum, string defaultInput, IList<ConditionDef> conditions, IList<ConsequenceDef> consequences, int lineNumber)
        {
            // The assignment order differs from the parameter order; callers must follow the
            // signature, where articleText comes third and value fifth.
            Id              = id;            
            Text            = text;
            Value           = value;
            IsChecked       = isChecked;
            IsDefault       = isDefault;
            SubOptionId     = subOptionId;                      
            Conditions      = conditions;
            LineNumber      = lineNumber;
            Quantity        = quantity;
            QuantityField   = quantityField;
            NumMinimum       = numMinimum;
            NumMaximum       = numMaximum;
            DefaultInput    = defaultInput;
            Consequences    = consequences;
            ArticleText      = articleText;
            ManufacturerText = manufacturerText;
        }

        // Reference properties

        public string               Id                  { get; }
        public TextDef              Text                { get; }
        /// <summary>
        /// ArticlePart reads Value, ArticleText and ManufacturerText from here and translates the
        /// two texts.
        /// </summary>
        public TextDef              ArticleText         { get; }
        public TextDef              ManufacturerText    { get; }
        public string               Value               { get; }

        /// <summary>
        /// Quantity, QuantityField, NumMinimum and NumMaximum are stored without range checks, so
        /// this class allows NumMinimum to exceed NumMaximum.
        /// </summary>
        public int                  Quantity            { get; }
        public QuantityField        QuantityField       { get; }
        public int                  NumMinimum          { get; }
        public int                  NumMaximum          { get; }
        public string               DefaultInput        { get; }

        // Operational properties

        public bool                 IsChecked           { get; }
        public bool                 IsDefault           { get; }
        /// <summary>
        /// Stored only as an id string; nothing here resolves it.
        /// </summary>
        public string               SubOptionId         { get; }        
        public IList<ConditionDef>  Conditions          { get; }
        public IList<ConsequenceDef> Consequences       { get; }
        public int                  LineNumber          { get; }
    }
}
