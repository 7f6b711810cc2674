/*
 * Patch action that attaches a Group to the StructuredContext given as the location, changing that
 * context in place. The checks run in this order: null patch, null location, location type, item
 * type. The first failing check decides the exception. It returns the patch's existing container
 * unchanged as a reference.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class AddGroupAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
    {
        #region public methods

        /// <summary>
        /// Add a Group to a StructuredContext
        /// </summary>
        /// <param name="patch">patch to change.</param>
        /// <param name="location">The StructuredContext.</param>
        /// <param name="contextItem">The Group to add.</param>
        public StructuredContextContainer Execute(AbstractPatch<StructuredContextContainer> patch, object location, IStructuredContextItem contextItem)
        {
            if (patch == null)
            {
                throw new ArgumentNullException(nameof(patch));
            }
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            var structuredContext = location as StructuredContext;

            if (!(location is StructuredContext))
            {
                throw new ArgumentException("location is not of type StructuredContext");
            }

            // A null contextItem ends here too, so the error is ArgumentException with the
            // item-type message.
            var group = contextItem as Group;

            if (group == null)
            {
                throw new ArgumentException("value is not of type Group");
            }

            // The group is added under the context object itself; the container held by the patch
            // is reached only through it.
            structuredContext.AddGroup(group);

            return patch.Value;
        }
        #endregion

    }
}
