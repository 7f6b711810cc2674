using System;
using System.Collections.Generic;

namespace Cyravex.Business.InferenceEngine
{
    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    internal sealed class WhereBuilder<TData1> : GenericBuilderBase<TData1>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Arrays that pass are handed on to the child, which then owns them; rejected arrays
            // are returned to the pool here.
            foreach (var input in data)
            {
                // Index 0 must hold a TData1; any other value throws an invalid cast during
                // enumeration.
                if (_predicate.Invoke((TData1) input[0]))
                {
                    yield return input;
                }
                else
                {
                    // Without this return, rejected rows would never go back to the pool, because
                    // no later builder sees them.
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        private readonly Func<TData1, bool> _predicate;

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            Child.Run(library, GetFilteredValues(data));
        }
    }


    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    /// <typeparam name="TData2">Type of data2 (input).</typeparam>
    internal sealed class WhereBuilder<TData1, TData2> : GenericBuilderBase<TData1, TData2>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1, TData2}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, TData2, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }
        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Passing arrays go to the child, which owns them from then on; failing ones go back
            // to the pool.
            foreach (var input in data)
            {
                // Slots 0 and 1 must hold TData1 and TData2 in that order.
                if (_predicate.Invoke((TData1)input[0], (TData2)input[1]))
                {
                    yield return input;
                }
                else
                {
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        private readonly Func<TData1, TData2, bool> _predicate;

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            Child.Run(library, GetFilteredValues(data));
        }
    }

    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    /// <typeparam name="TData2">Type of data2 (input).</typeparam>
    /// <typeparam name="TData3">Type of data3 (input).</typeparam>
    internal sealed class WhereBuilder<TData1, TData2, TData3> : GenericBuilderBase<TData1, TData2, TData3>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1, TData2, TData3}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, TData2, TData3, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Passing arrays go to the child, which owns them from then on; failing ones go back
            // to the pool.
            foreach (var input in data)
            {
                // Slots 0 to 2 must match the type parameters in order.
                if (_predicate.Invoke((TData1)input[0], (TData2)input[1], (TData3)input[2]))
                {
                    yield return input;
                }
                else
                {
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        private readonly Func<TData1, TData2, TData3, bool> _predicate;

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            Child.Run(library, GetFilteredValues(data));
        }
    }

    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    /// <typeparam name="TData2">Type of data2 (input).</typeparam>
    /// <typeparam name="TData3">Type of data3 (input).</typeparam>
    /// <typeparam name="TData4">Type of data4 (input).</typeparam>
    internal sealed class WhereBuilder<TData1, TData2, TData3, TData4> : GenericBuilderBase<TData1, TData2, TData3, TData4>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1, TData2, TData3, TData4}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, TData2, TData3, TData4, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Passing arrays go to the child, which owns them from then on; failing ones go back
            // to the pool.
            foreach (var input in data)
            {
                // Slots 0 to 3 must match the type parameters in order.
                if (_predicate.Invoke((TData1) input[0], (TData2) input[1], (TData3) input[2], (TData4) input[3]))
                {
                    yield return input;
                }
                else
                {
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        private readonly Func<TData1, TData2, TData3, TData4, bool> _predicate;

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            Child.Run(library, GetFilteredValues(data));
        }
    }

    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    /// <typeparam name="TData2">Type of data2 (input).</typeparam>
    /// <typeparam name="TData3">Type of data3 (input).</typeparam>
    /// <typeparam name="TData4">Type of data4 (input).</typeparam>
    /// <typeparam name="TData5">Type of data5 (input).</typeparam>
    internal sealed class WhereBuilder<TData1, TData2, TData3, TData4, TData5> : GenericBuilderBase<TData1, TData2, TData3, TData4, TData5>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1, TData2, TData3, TData4, TData5}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, TData2, TData3, TData4, TData5, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }

        private readonly Func<TData1, TData2, TData3, TData4, TData5, bool> _predicate;

        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Passing arrays go to the child, which owns them from then on; failing ones go back
            // to the pool.
            foreach (var input in data)
            {
                // Slots 0 to 4 must match the type parameters in order.
                if (_predicate.Invoke((TData1)input[0], (TData2)input[1], (TData3)input[2], (TData4)input[3], (TData5)input[4]))
                {
                    yield return input;
                }
                else
                {
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            Child.Run(library, GetFilteredValues(data));
        }
    }

    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    /// <typeparam name="TData2">Type of data2 (input).</typeparam>
    /// <typeparam name="TData3">Type of data3 (input).</typeparam>
    /// <typeparam name="TData4">Type of data4 (input).</typeparam>
    /// <typeparam name="TData5">Type of data5 (input).</typeparam>
    /// <typeparam name="TData6">Type of data6 (input).</typeparam>
    internal sealed class WhereBuilder<TData1, TData2, TData3, TData4, TData5, TData6> : GenericBuilderBase<TData1, TData2, TData3, TData4, TData5, TData6>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1, TData2, TData3, TData4, TData5, TData6}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }

        private readonly Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> _predicate;

        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Passing arrays go to the child, which owns them from then on; failing ones go back
            // to the pool.
            foreach (var input in data)
            {
                // Slots 0 to 5 must match the type parameters in order.
                if (_predicate.Invoke((TData1)input[0], (TData2)input[1], (TData3)input[2], (TData4)input[3], (TData5)input[4], (TData6)input[5]))
                {
                    yield return input;
                }
                else
                {
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            Child.Run(library, GetFilteredValues(data));
        }
    }

    /// <summary>
    /// Select subsets of data;
    /// </summary>
    /// <typeparam name="TData1">Type of data1 (input).</typeparam>
    /// <typeparam name="TData2">Type of data2 (input).</typeparam>
    /// <typeparam name="TData3">Type of data3 (input).</typeparam>
    /// <typeparam name="TData4">Type of data4 (input).</typeparam>
    /// <typeparam name="TData5">Type of data5 (input).</typeparam>
    /// <typeparam name="TData6">Type of data6 (input).</typeparam>
    /// <typeparam name="TData7">Type of data7 (input).</typeparam>
    internal sealed class WhereBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> : GenericBuilderBase<TData1, TData2, TData3, TData4, TData5, TData6, TData7>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereBuilder{TData1, TData2, TData3, TData4, TData5, TData6, TData7}"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="predicate">The predicate.</param>
        public WhereBuilder(BuilderBase root, Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate)
            : base(root)
        {
            _predicate = predicate;
        }

        private readonly Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> _predicate;

        private IEnumerable<object[]> GetFilteredValues(IEnumerable<object[]> data)
        {
            // Passing arrays go to the child, which owns them from then on; failing ones go back
            // to the pool.
            foreach (var input in data)
            {
                // Slots 0 to 6 must match the type parameters in order.
                if (_predicate.Invoke((TData1)input[0], (TData2)input[1], (TData3)input[2], (TData4)input[3], (TData5)input[4], (TData6)input[5], (TData7)input[6]))
                {
                    yield return input;
                }
                else
                {
                    ObjectPool.GiveObjectBack(input);
                }
            }
        }

        /// <summary>
        /// Runs the specified library.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="data">The data.</param>
        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // Filtering is lazy, so the predicate runs only as the child enumerates the sequence.
            Child.Run(library, GetFilteredValues(data));
        }
    }
}
