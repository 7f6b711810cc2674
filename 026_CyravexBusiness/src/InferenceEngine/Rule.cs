using System.Collections.Generic;

namespace Cyravex.Business.InferenceEngine
{
    /// <summary>
    /// Represents a rule that can derive new facts based on facts known to the system.
    /// </summary>
    /// <typeparam name="TData">The type of additional input data used by the rule.</typeparam>
    public abstract class Rule<TData>
    {
        /// <summary>
        /// The evaluator is built lazily on first use and then reused for every evaluation and
        /// dependency query.
        /// </summary>
        private Evaluator _eval;

        /// <summary>
        /// Gets the rule's Evaluator instance.
        /// </summary>
        /// <returns>An Evaluator that, when invoked, can derive new facts.</returns>
        protected abstract Evaluator GetEval();

        protected TData Data { get; private set; }

        /// <summary>
        /// Not thread safe: two threads reaching this first could each call GetEval.
        /// </summary>
        private Evaluator Eval => _eval ?? (_eval = GetEval());

        public void Evaluate(ILibrary library)
        {
            Eval.Evaluate(library);
        }

        /// <summary>
        /// Each call starts a new builder chain; nothing is shared between calls.
        /// </summary>
        protected IBuilder<TData1> For<TData1>() where TData1 : Fact
        {
            return new FactBuilder<TData1>();
        }
        
        protected IBuilder<TData1, TData2> For<TData1, TData2>() where TData1 : Fact
            where TData2 : Fact
        {
            return new FactBuilder<TData1>().AndFor<TData2>();
        }
        
        protected IBuilder<IEnumerable<TData1>> ForAll<TData1>() where TData1 : Fact
        {
            return new AllFactBuilder<TData1>();
        }
        
        public IEnumerable<FactDescriptor> GetDependencies()
        {
            return Eval.GetDependencies();
        }

        public IEnumerable<FactDescriptor> GetListDependencies()
        {
            return Eval.GetListDependencies();
        }

        public IEnumerable<FactDescriptor> GetResultTypes()
        {
            return Eval.GetResultTypes();
        }

        /// <summary>
        /// Called by the processor before any evaluation, so Data is the default value until a
        /// Processor is constructed.
        /// </summary>
        internal void SetData(TData data)
        {
            Data = data;
        }
    }
}
