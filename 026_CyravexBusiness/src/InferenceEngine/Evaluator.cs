/*
 * Handle returned when a chain is finished with Assert. It holds the chain's root, runs the whole
 * chain against a library, and forwards the dependency and result-type queries to that root.
 */
using System.Collections.Generic;

namespace Cyravex.Business.InferenceEngine
{
    public class Evaluator
    {
        private readonly BuilderBase _root;

        public Evaluator(BuilderBase root)
        {
            _root = root;
        }

        public void Evaluate(ILibrary library)
        {
            // Running from the root sends data down through every child until the terminal
            // asserter adds facts.
            _root.Run(library);
        }

        public IEnumerable<FactDescriptor> GetDependencies()
        {
            return _root.GetDependencies();
        }

        public IEnumerable<FactDescriptor> GetListDependencies()
        {
            return _root.GetListDependencies();
        }

        public IEnumerable<FactDescriptor> GetResultTypes()
        {
            return _root.GetResultTypes();
        }
    }
}
