/*
 * Immutable definition of one option: its id, output kind, texts, render type, read-only flag,
 * conditions, choices, extensions, parent option and order number. SubOptions is the only settable
 * member, so child options can be attached after construction while Parent stays fixed from
 * construction.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using System.Collections.Generic;
using System.Diagnostics;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    /// <summary>
    /// The debugger shows an option by its Id alone.
    /// </summary>
    [DebuggerDisplay("{" + nameof(Id) + "}")]
    public class OptionDef
    {        
        public OptionDef(string id, OutputType output, TextDef text, RenderType renderType, bool readOnly, TextDef groupText, IList<ConditionDef> conditions, IList<ChoiceDef> choices, IList<IOptionExtension> extensions, OptionDef parent, OrderNumberDef orderNumber, int lineNumber, bool ignoreQuantityCheck)
        {
            Id            = id;
            Output        = output;
            Text          = text;
            RenderType    = renderType;            
            Conditions    = conditions;
            Choices       = choices;
            Extensions    = extensions;
            Parent        = parent;
            OrderNumber   = orderNumber;
            LineNumber    = lineNumber;     
            GroupText     = groupText;
            ReadOnly      = readOnly;
            IgnoreQuantityCheck = ignoreQuantityCheck;
        }

        // Reference properties

        public string                   Id              { get; }
        public OutputType               Output          { get; }
        public TextDef                  Text            { get; }
        public RenderType               RenderType      { get; }
        public bool                     ReadOnly        { get; }
        public TextDef                  GroupText       { get; }
        /// <summary>
        /// Starts empty; replacing it swaps the whole list, and nothing here sets Parent on the
        /// children.
        /// </summary>
        public IList<OptionDef>         SubOptions      { get; set; } = new List<OptionDef>();
        public IList<ConditionDef>      Conditions      { get; }
        public IList<ChoiceDef>         Choices         { get; }
        /// <summary>
        /// ConfigEngineDataDef.AddExtension iterates this list, so it must not be null for options
        /// passed there.
        /// </summary>
        public IList<IOptionExtension>  Extensions      { get; }
        public OptionDef                Parent          { get; }
        public OrderNumberDef           OrderNumber     { get; }
        public int                      LineNumber      { get; }
        /// <summary>
        /// Stored as given; this class does not act on it.
        /// </summary>
        public bool                     IgnoreQuantityCheck {get;}

     }
}
