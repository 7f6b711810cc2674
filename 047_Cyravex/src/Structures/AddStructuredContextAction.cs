/*
 * Patch action that adds a StructuredContext directly to the container held by the patch. The
 * location must not be null but is otherwise ignored. The item must be a StructuredContext, and a
 * null item raises ArgumentException.
 */
using Cyravex.Undo;
using System;

namespace Cyravex.Structures
{
    public class AddStructuredContextAction : IPatchAction<StructuredContextContainer, object, IStructuredContextItem>
    {
        #region public methods

        /// <summary>
        /// Add a StructuredContext into StructuredContextContainer
        /// </summary>
        /// <param name="patch">patch to change.</param>
        /// <param name="location">Must not be null; otherwise unused.</param>
        /// <param name="contextItem">The StructuredContext to add.</param>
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

            var structuredContext = contextItem as StructuredContext;

            if (structuredContext == null)
            {
                throw new ArgumentException("value is not of type StructuredContext");
            }

            // Unlike the other add actions, the target is the patch's own container and not the
            // location.
            patch.Value.AddContext(structuredContext);

            return patch.Value;
        }
        #endregion
    }
}
