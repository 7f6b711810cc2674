/*
 * Patch step that removes a category from the group given as the location, then returns the
 * patch's container. A null patch or location throws ArgumentNullException. A location that is not
 * a Group, or an item that is not a Category, throws ArgumentException before anything is removed.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class RemoveCategoryAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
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

            var group = location as Group;
            if (!(location is Group))
            {
                throw new ArgumentException("location is not of type Group");
            }

            var category = contextItem as Category;
            if (category == null)
            {
                throw new ArgumentException("value is not of type Category");
            }

            group.RemoveCategory(category);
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
