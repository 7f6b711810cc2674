/*
 * Patch step that removes an element from the category passed as the location, then returns the
 * patch's container. A null patch or location throws ArgumentNullException. A location that is not
 * a Category, or an item that is not an Element, throws ArgumentException, so the category is only
 * touched once both types are confirmed.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class RemoveElementAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
    {
        public StructuredContextContainer Execute(AbstractPatch<StructuredContextContainer> patch, object location, IStructuredContextItem contextItem)
        {
            if (patch == null)
            {
                throw new ArgumentNullException("patch");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            var category = location as Category;
            if (!(location is Category))
            {
                throw new ArgumentException("location is not of type Category");
            }

            var element = contextItem as Element;
            if (element == null)
            {
                throw new ArgumentException("value is not of type Element");
            }

            category.RemoveElement(element);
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
