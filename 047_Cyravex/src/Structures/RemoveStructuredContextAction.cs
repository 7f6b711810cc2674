/*
 * Patch step that removes a StructuredContext from patch.Value, the container the patch holds;
 * location must still be non-null. The item must be a StructuredContext, otherwise
 * ArgumentException is thrown before any removal.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class RemoveStructuredContextAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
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

            var context = contextItem as StructuredContext;
            if (context == null)
            {
                throw new ArgumentException("value is not of type StructuredContext");
            }

            patch.Value.RemoveContext(context);
            return patch.Value;
        }
    }
}
