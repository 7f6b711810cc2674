/*
 * A selection option that keeps Value, ImagePath and Description in the base class's property
 * store under the keys in PropertyNames. Value acts as a flag that is either present as the text
 * True or absent.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    public class BooleanOption : SelectionOption
    {
        public BooleanOption(string selectionTypeId)
            : base(selectionTypeId)
        {
            Type = nameof(BooleanOption);
        }


        public BooleanOption(string selectionTypeId, string tableColumn, string tableValue)
            : base(selectionTypeId, tableColumn, tableValue)
        {
            Type = nameof(BooleanOption);
        }

        protected BooleanOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Type is set again after the base has deserialized, whatever the stored data held.
            Type = nameof(BooleanOption);
        }

        #region Properties

        public string Value
        {
            get
            {
                return this[PropertyNames.Value] as string;
            }

            set
            {
                // Only the exact text False, as in bool.FalseString and case sensitive, clears the
                // flag. Any other input, including null, "false" or "0", stores True. After
                // setting "False" the getter therefore returns null, not "False".
                if (bool.FalseString == value)
                {
                    // The key is removed only when it is present, so clearing a flag that is
                    // already cleared does nothing.
                    if (ContainsKey(PropertyNames.Value))
                    {
                        RemoveProperty(PropertyNames.Value);
                    }
                }
                else
                {
                    this[PropertyNames.Value] = bool.TrueString;
                }
            }
        }

        public string ImagePath
        {
            get
            {
                return this[PropertyNames.ImagePath] as string;
            }
            set
            {
                this[PropertyNames.ImagePath] = value;
            }
        }

        public string Description
        {
            get
            {
                return this[PropertyNames.Description] as string;
            }
            set
            {
                this[PropertyNames.Description] = value;
            }
        }
        
        public bool ValueIsTrue
        {
            get
            {
                // This is true only when the stored text is exactly True, which is the only text
                // the setter writes.
                return Value == bool.TrueString;
            }
        }

        #endregion Properties

        public struct PropertyNames
        {
            public const string Value = "Value";
            public const string ImagePath = "ImagePath";
            public const string Description = "Description";
        }
    }
}
