namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;

    /// <summary>
    /// Creation fact that also carries the context in which uniqueness checks for the new object
    /// apply.
    /// </summary>
    public class ObjectCreateWithContextFact<TObject, TContext> : ObjectCreateFact<TObject>,
                                                                  IUniqueContextFact<TContext>
    {
        /// <summary>
        /// Create a new Object
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="properties">All properties MUST be filled with their default values, otherwise the comparison function wont work correctly</param>
        public ObjectCreateWithContextFact(TObject obj, TContext context, Dictionary<string, object> properties) :
            base(obj, properties)
        {
            // Set after the base constructor has already copied the properties, so a null context
            // still leaves Properties filled.
            Context = context;
        }

        public TContext Context { get; private set; }
    }
}
