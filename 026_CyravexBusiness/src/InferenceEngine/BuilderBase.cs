/*
 * Base of a singly linked chain of builders. Every node keeps the shared Root and at most one
 * Child, and data moves down the chain as pooled object arrays through Run. The dependency,
 * list-dependency and result-type queries each gather the node's own descriptors and then the
 * child's, recursively, in chain order. For a chain FactBuilder<A>, then FactBuilder<A,B>, then an
 * asserter for C, GetDependencies yields A and B, and GetResultTypes yields C.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    public abstract class BuilderBase
    {
        protected internal abstract void Run(ILibrary library, IEnumerable<object[]> data);

        protected BuilderBase(BuilderBase root)
        {
            // A null root marks this node as the head of a chain, so it becomes its own root.
            Root = root ?? this;
        }

        protected BuilderBase Child { get; set; }
        protected BuilderBase Root { get; }

        public IEnumerable<FactDescriptor> GetDependencies()
        {
            // When there is no child, the recursion stops with an empty sequence, so the last node
            // contributes only its own descriptors.
            IEnumerable<FactDescriptor> childDependencies = Child?.GetDependencies() ?? Enumerable.Empty<FactDescriptor>();
            return GetOwnDependencies().Concat(childDependencies);
        }

        public IEnumerable<FactDescriptor> GetListDependencies()
        {
            IEnumerable<FactDescriptor> childDependencies = Child?.GetListDependencies() ?? Enumerable.Empty<FactDescriptor>();
            return GetOwnListDependencies().Concat(childDependencies);
        }

        protected virtual IEnumerable<FactDescriptor> GetOwnDependencies()
        {
            yield break;
        }

        protected virtual IEnumerable<FactDescriptor> GetOwnListDependencies()
        {
            yield break;
        }

        protected virtual IEnumerable<FactDescriptor> GetOwnResultTypes()
        {
            yield break;
        }

        public IEnumerable<FactDescriptor> GetResultTypes()
        {
            IEnumerable<FactDescriptor> childTypes = Child?.GetResultTypes() ?? Enumerable.Empty<FactDescriptor>();
            return GetOwnResultTypes().Concat(childTypes);
        }

        public void Run(ILibrary library)
        {
            // Starts a pass with no input tuples; the head builder is expected to produce its own
            // data from the library.
            Run(library, Enumerable.Empty<object[]>());
        }
    }
}
