/*
 * Evaluates relation tuples with a caller-supplied predicate applied to each property pair.
 * CheckRelations walks the relations in order and stops at the first match: an And relation whose
 * properties all pass, or an Or relation with at least one passing property.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform
{
    public class RelationPropertyHelper
    {
        /// <summary>
        /// Returns false with textId null when nothing matches or the list is empty. Relations
        /// whose RelationType is neither "And" nor "Or" are skipped. Example: properties {a, b}
        /// with the predicate true only for a fails as And but matches as Or.
        /// </summary>
        public static bool CheckRelations(IEnumerable<RelationPropertyTuple> relations, System.Func<KeyValuePair<string, object>, bool> relationPredicate, out string textId)
        {
            textId = null;
            foreach (var relation in relations)
            {
                switch (relation.RelationType)
                {
                    case RelationPropertyTuple.RelationTypes.And:
                        {
                            if (CheckAndRelations(relation, relationPredicate))
                            {
                                textId = relation.TextId;
                                return true;
                            }

                            break;
                        }

                    case RelationPropertyTuple.RelationTypes.Or:
                        {
                            if (CheckOrRelations(relation, relationPredicate))
                            {
                                textId = relation.TextId;
                                return true;
                            }
                            break;
                        }
                }
            }

            return false;
        }

        /// <summary>
        /// An And relation with no properties passes, because the loop never finds a failing pair.
        /// </summary>
        private static bool CheckAndRelations(RelationPropertyTuple relationPropertyTuple, System.Func<KeyValuePair<string, object>, bool> relationPredicate)
        {
            foreach (var properties in relationPropertyTuple.Properties)
            {
                if (!relationPredicate(properties))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An Or relation with no properties fails, because no pair ever passes.
        /// </summary>
        private static bool CheckOrRelations(RelationPropertyTuple relationPropertyTuple, System.Func<KeyValuePair<string, object>, bool> relationPredicate)
        {
            foreach (var properties in relationPropertyTuple.Properties)
            {
                if (relationPredicate(properties))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
