/*
 * Read-only view of a slot: its position in the rack, its properties and the article plugged into
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class ReadOnlySlotAccessor : ReadOnlyAccessorBase, IReadOnlySlot
    {
        protected internal readonly Slot Slot;

        public ReadOnlySlotAccessor(IGraphAccessorServices graphServices, Slot slot)
            : base(graphServices, slot)
        {
            Slot = slot;
        }

        /// <summary>
        /// Properties come from a reflection-based read of public instance members. Values that are
        /// not strings become null instead of being converted; for example, a property holding the
        /// integer 3 appears under its key with a null value.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            return
                Slot.GetProperties(true, BindingFlags.Instance | BindingFlags.Public)
                .Select(
                    x => new KeyValuePair<string, string>(x.Key, x.Value as string));
        }

        public string GetProperty(string key)
        {
            // Same rule as GetAllProperties: a non-string value comes back as null.
            return Slot.GetProperty(key) as string;
        }

        public IReadOnlyArticle GetPluggedArticle()
        {
            var article = Slot.PluggedArticle(GraphServices.SolutionGraph);
            // An empty slot gives null instead of an accessor.
            if (article == null)
            {
                return null;
            }

            return new ReadOnlyArticleAccessor(GraphServices, article);
        }

        public int Position
        {
            get { return Slot.SlotPositionInRack; }
        }
    }
}
