/*
 * Builds undo patches for changes to a StructuredContextContainer by pairing each kind of
 * structure item with its add action and the matching remove action. The item type is read from
 * the first entry of the action value, which must be a sequence of objects.
 */
using Cyravex.Undo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Structures
{
    public class StructuredContextsPatchFactory : AbstractPatchFactory<StructuredContextContainer>
    {
        public override AbstractPatch<StructuredContextContainer> CreatePatch(StructuredContextContainer patchValue)
        {
            return new Patch<StructuredContextContainer, object, object>(patchValue);
        }

        public override AbstractPatch<StructuredContextContainer> CreatePatch<TLocation, TActionValue>(AbstractPatch<StructuredContextContainer> parent, TLocation location, PatchFactoryAction action, TActionValue actionValue)
        {
            // A null or default value is rejected before the type check.
            if (object.Equals(default(TActionValue), actionValue))
            {
                throw new ArgumentNullException("actionValue");
            }

            if ((actionValue is IEnumerable<object>) == false)
            {
                throw new StructuredContextsPatchFactoryException("invalid argument actionValue");
            }

            // Only the first entry is used; an empty sequence fails at this index.
            var container = ((IEnumerable<object>)actionValue).ToList();

            if (container[0] is IStructuredContextItem)
            {
                if (container[0] is StructuredContext)
                {
                    var item = container[0] as StructuredContext;
                    // A context yields a patch only for the Add action.
                    if (action == PatchFactoryAction.Add)
                    {
                        return new Patch<StructuredContextContainer, object, IStructuredContextItem>(parent, parent.Value, location, item, new AddStructuredContextAction(), new RemoveStructuredContextAction());
                    }
                }
                else
                {
                    if (container[0] is Group)
                    {
                        var item = container[0] as Group;
                        // The group, category and element patches are built without looking at the
                        // action argument, each with the parent's container as its value.
                        return new Patch<StructuredContextContainer, object, IStructuredContextItem>(parent, parent.Value, location, item, new AddGroupAction(), new RemoveGroupAction());
                    }
                    else if (container[0] is Category)
                    {
                        var item = container[0] as Category;
                        return new Patch<StructuredContextContainer, object, IStructuredContextItem>(parent, parent.Value, location, item, new AddCategoryAction(), new RemoveCategoryAction());
                    }
                    else if (container[0] is Element)
                    {
                        var item = container[0] as Element;
                        return new Patch<StructuredContextContainer, object, IStructuredContextItem>(parent, parent.Value, location, item, new AddElementAction(), new RemoveElementAction());
                    }
                }
            }
            // Null is returned when the first entry is not a structure item, or when it is a
            // context paired with an action other than Add.
            return null;
        }
    }
}
