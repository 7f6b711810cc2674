using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TDataInput">Type of input data.</typeparam>
    /// <typeparam name="TDataOutput">Type of Output data.</typeparam>
    internal class SelectBuilder<TDataInput, TDataOutput> : GenericBuilderBase<TDataOutput>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectBuilder{TDataInput, TDataOutput}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="selector">The selector.</param>
        public SelectBuilder(BuilderBase root, Func<object[], TDataOutput> selector)
            : base(root)
        {
            _selector = selector;
        }

        private readonly Func<object[], TDataOutput> _selector;

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // Each selected value is wrapped in a one-element pooled array, the shape the child
            // builder reads from index 0.
            Child.Run(library, GetValues(data).Select(s => ObjectPool.GetObject(new object[] { s })));
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <param name="data">The data.</param>
        private IEnumerable<TDataOutput> GetValues(IEnumerable<object[]> data)
        {
            // Evaluation is lazy; the child's enumeration drives both the selector and the pool
            // return.
            foreach (var input in data)
            {
                var result = _selector(input);
                // The input array goes back to the pool right after the selector runs, so the
                // selector must not keep a reference to it.
                ObjectPool.GiveObjectBack(input);
                yield return result;
            }
        }
    }
}
