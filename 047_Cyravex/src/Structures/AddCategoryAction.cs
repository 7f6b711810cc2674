/*
 * Patch action that attaches a Category to a Group given as the location, changing that Group in
 * place. Execute checks its inputs in this order: patch, location, location type, then item type.
 * It then returns the patch's existing Value, so the caller gets back the same container object it
 * passed in, not a new one.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class AddCategoryAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
    {
        #region public methods

        /// <summary>
        /// Add a Category to a Group
        /// </summary>
        /// <param name="patch">patch to change.</param>
        /// <param name="location">The Group.</param>
        /// <param name="contextItem">The Category to add.</param>
        public StructuredContextContainer Execute(AbstractPatch<StructuredContextContainer> patch,
            object location, IStructuredContextItem contextItem)
        {
            if (patch == null)
            {
                throw new ArgumentNullException(nameof(patch));
            }
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            var group = location as Group;

            if (!(location is Group))
            {
                throw new ArgumentException("location is not of type Group");
            }

            // A null contextItem also reaches this branch, so it raises ArgumentException rather
            // than ArgumentNullException.
            var category = contextItem as Category;

            if (category == null)
            {
                throw new ArgumentException("value is not of type Category");
            }

            // Any further checks belong to Group.AddCategory; this method adds none beyond the
            // null and type tests.
            group.AddCategory(category);

            return patch.Value;
        }
        #endregion

    }
}
