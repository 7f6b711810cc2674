using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TDataOutput">Type of output data.</typeparam>
    internal class SelectManyBuilder<TDataOutput> : GenericBuilderBase<TDataOutput, int>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectManyBuilder{TDataOutput}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="selector">The selector.</param>
        public SelectManyBuilder(BuilderBase root, Func<object[], IEnumerable<TDataOutput>> selector)
            : base(root)
        {
            _selector = selector;
        }

        private readonly Func<object[], IEnumerable<TDataOutput>> _selector;

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // Each pooled array carries the selected value at index 0 and its running position
            // across all inputs at index 1.
            Child.Run(library, GetValues(data).Select((s, i) => ObjectPool.GetObject(new object[] { s, i })));
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <param name="data">The data.</param>
        private IEnumerable<TDataOutput> GetValues(IEnumerable<object[]> data)
        {
            foreach (var input in data)
            {
                var selectedData = _selector.Invoke(input);
                // The input array goes back before the selected values are enumerated, so the
                // returned sequence must not read from that array lazily.
                ObjectPool.GiveObjectBack(input);
                foreach (var selected in selectedData)
                {
                    yield return selected;
                }
            }
        }
    }
}
