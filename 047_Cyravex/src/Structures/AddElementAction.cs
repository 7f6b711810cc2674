/*
 * Patch action that attaches an Element to the Category passed as the location, changing that
 * Category in place. Only the patch null check and its Value are used. The container returned is
 * the one the patch already held.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class AddElementAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
    {
        #region public methods

        /// <summary>
        /// Add an Element to a Category.
        /// </summary>
        /// <param name="patch">patch to change.</param>
        /// <param name="location">The Category.</param>
        /// <param name="contextItem">The Element to add</param>
        public StructuredContextContainer Execute(AbstractPatch<StructuredContextContainer> patch, object location,
            IStructuredContextItem contextItem)
        {
            if (patch == null)
            {
                throw new ArgumentNullException(nameof(patch));
            }
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            var category = location as Category;

            if (!(location is Category))
            {
                throw new ArgumentException("location is not of type Category");
            }

            // A null contextItem fails the cast and reaches this branch, so it gets
            // ArgumentException, not ArgumentNullException.
            var element = contextItem as Element;

            if (element == null)
            {
                throw new ArgumentException("value is not of type Element");
            }

            // Category.AddElement throws ArgumentException when an equal Element is already
            // present, and it subscribes the Category to the element's change events.
            category.AddElement(element);

            return patch.Value;
        }
        #endregion
    }
}
