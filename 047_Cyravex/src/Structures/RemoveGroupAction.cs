/*
 * Patch step that removes a group from the StructuredContext given as the location, then returns
 * the patch's container. The type checks run before the removal, so a wrong location or item type
 * throws ArgumentException and nothing changes. RemoveGroup itself does nothing when no equal
 * group is present.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class RemoveGroupAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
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

            var context = location as StructuredContext;
            if (!(location is StructuredContext))
            {
                throw new ArgumentException("location is not of type StructuredContext");
            }

            var group = contextItem as Group;
            if (group == null)
            {
                throw new ArgumentException("value is not of type Group");
            }

            context.RemoveGroup(group);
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
