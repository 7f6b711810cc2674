/*
 * Patch step that writes this action's string Value into one property of an element, using the
 * location's text as the property key.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class SetElementPropertyAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
    {
        /// <summary>
        /// The value is fixed at construction and applied on each Execute.
        /// </summary>
        public SetElementPropertyAction(string value)
        {
            Value = value;
        }
        public StructuredContextContainer Execute(AbstractPatch<StructuredContextContainer> patch, object location, IStructuredContextItem contextItem)
        {
            if (patch == null)
                throw new ArgumentNullException("patch");

            if (location == null)
                throw new ArgumentNullException("location");

            // The key comes from location.ToString(), so passing "Name" sets the same entry as
            // Element.Name; an empty text is rejected.
            var propertyKey = location.ToString();
            if (string.IsNullOrEmpty(propertyKey))
                throw new ArgumentNullException("location");

            var element = contextItem as Element;
            if (element == null)
                throw new ArgumentException("value is not of type Element");

            element[propertyKey] = Value;
            return patch.Value;
        }

        #region IPatchAction

        public string Value
        {
            get;
            set;
        }

        #endregion IPatchAction
    }
}
