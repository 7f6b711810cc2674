/*
 * Builder-chain steps for the inference engine that add every stored fact of one type to the
 * tuples flowing to Child. When a step runs, it lists the library's facts of that type once; each
 * step declares that type as its dependency. The single-parameter step starts a chain with one
 * tuple. The others copy each input tuple's values, give the input array back to ObjectPool, and
 * emit a new pooled array with the facts appended, optionally narrowed per tuple by a predicate.
 */
namespace Cyravex.Business.InferenceEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// First step of a chain over all facts of a type: one single-value tuple holding every stored
	/// fact (the smaller arities of AllFactBuilder, written like AllFactBuilder.cs).
	/// </summary>
	internal sealed class AllFactBuilder<TProvidedFact> : GenericBuilderBase<IEnumerable<TProvidedFact>>
		where TProvidedFact : Fact
	{
		public AllFactBuilder() : base(null)
		{
		}

		protected override IEnumerable<FactDescriptor> GetOwnDependencies()
		{
			yield return new FactDescriptor(typeof(TProvidedFact));
		}

		protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
		{
			var facts = library.Facts<TProvidedFact>().ToList();
			// As the first step, it sends exactly one tuple whatever data holds. That tuple's only
			// value is the whole fact list, even when the list is empty.
			Child.Run(library, new[] { ObjectPool.GetObject(facts.AsEnumerable()) });
		}
	}

	/// <summary>
	/// Adds, to each input tuple, all stored facts of a type (those passing the predicate).
	/// </summary>
	internal sealed class AllFactBuilder<TInputData1, TProvidedFact>
		: GenericBuilderBase<TInputData1, IEnumerable<TProvidedFact>>
		where TProvidedFact : Fact
	{
		private readonly Func<TInputData1, TProvidedFact, bool> _predicate;

		public AllFactBuilder(BuilderBase root, Func<TInputData1, TProvidedFact, bool> predicate = null)
			: base(root)
		{
			_predicate = predicate;
		}

		private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts)
		{
			foreach (var o in inputData)
			{
				var o0 = o[0];
				// The values are read into locals before the array is given back, so the new tuple
				// depends only on those locals and not on the returned array.
				ObjectPool.GiveObjectBack(o);
				// Without a predicate, every tuple shares the same list. With one, Where is
				// deferred, so the predicate is tested against this tuple's own o0 only when a
				// later step enumerates the facts.
				yield return ObjectPool.GetObject(o0, _predicate == null ? facts.AsEnumerable() : facts.Where(d => _predicate((TInputData1) o0, d)));
			}
		}

		protected override IEnumerable<FactDescriptor> GetOwnDependencies()
		{
			yield return new FactDescriptor(typeof(TProvidedFact));
		}

		protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
		{
			// The fact list is built once per run and shared by all tuples. Combine is lazy, so
			// input arrays are taken and given back one at a time as the child consumes them.
			Child.Run(library, Combine(data, library.Facts<TProvidedFact>().ToList()));
		}
	}

	internal sealed class AllFactBuilder<TInputData1, TInputData2, TProvidedFact>
		: GenericBuilderBase<TInputData1, TInputData2, IEnumerable<TProvidedFact>>
		where TProvidedFact : Fact
	{
		private readonly Func<TInputData1, TInputData2, TProvidedFact, bool> _predicate;

		public AllFactBuilder(BuilderBase root, Func<TInputData1, TInputData2, TProvidedFact, bool> predicate = null)
			: base(root)
		{
			_predicate = predicate;
		}

		private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts)
		{
			foreach (var o in inputData)
			{
				var o0 = o[0];
				var o1 = o[1];
				ObjectPool.GiveObjectBack(o);
				// Same as the one-input step, with both input values captured per tuple for the
				// predicate.
				yield return ObjectPool.GetObject(o0, o1, _predicate == null ? facts.AsEnumerable() : facts.Where(d => _predicate((TInputData1) o0, (TInputData2) o1, d)));
			}
		}

		protected override IEnumerable<FactDescriptor> GetOwnDependencies()
		{
			yield return new FactDescriptor(typeof(TProvidedFact));
		}

		protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
		{
			Child.Run(library, Combine(data, library.Facts<TProvidedFact>().ToList()));
		}
	}

	internal sealed class AllFactBuilder<TInputData1, TInputData2, TInputData3, TProvidedFact>
		: GenericBuilderBase<TInputData1, TInputData2, TInputData3, IEnumerable<TProvidedFact>>
		where TProvidedFact : Fact
	{
		private readonly Func<TInputData1, TInputData2, TInputData3, TProvidedFact, bool> _predicate;

		public AllFactBuilder(BuilderBase root, Func<TInputData1, TInputData2, TInputData3, TProvidedFact, bool> predicate = null)
			: base(root)
		{
			_predicate = predicate;
		}

		private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts)
		{
			foreach (var o in inputData)
			{
				var o0 = o[0];
				var o1 = o[1];
				var o2 = o[2];
				ObjectPool.GiveObjectBack(o);
				yield return ObjectPool.GetObject(o0, o1, o2, _predicate == null ? facts.AsEnumerable() : facts.Where(d => _predicate((TInputData1) o0, (TInputData2) o1, (TInputData3) o2, d)));
			}
		}

		protected override IEnumerable<FactDescriptor> GetOwnDependencies()
		{
			yield return new FactDescriptor(typeof(TProvidedFact));
		}

		protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
		{
			Child.Run(library, Combine(data, library.Facts<TProvidedFact>().ToList()));
		}
	}
}
