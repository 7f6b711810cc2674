/*
 * Pairs each four-value input row with the facts of type TProvidedFact from the library,
 * optionally filtered per row by a predicate, and hands the resulting five-value rows to the child
 * builder. Run reads the facts once, and Combine rewrites rows lazily as the child enumerates
 * them.
 */
namespace Cyravex.Business.InferenceEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal sealed class AllFactBuilder<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact>
		: GenericBuilderBase<TInputData1, TInputData2, TInputData3, TInputData4, IEnumerable<TProvidedFact>>
		where TProvidedFact : Fact
	{
		private readonly Func<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact, bool> _predicate;

		public AllFactBuilder(BuilderBase root, Func<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact, bool> predicate = null)
			: base(root)
		{
			_predicate = predicate;
		}

		private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts, Func<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact, bool> predicate)
		{
			foreach (var o in inputData)
			{
				var o0 = o[0];
				var o1 = o[1];
				var o2 = o[2];
				var o3 = o[3];
				// The four values are copied out first so the pooled array is not read after being
				// given back.
				ObjectPool.GiveObjectBack(o);

				if (predicate == null)
				{
					yield return ObjectPool.GetObject(o0, o1, o2, o3, facts.AsEnumerable());
				}
				else
				{
					// The filter is lazy, so the predicate runs only when the child enumerates
					// this row's fact sequence. A row with no matching facts still passes on, with
					// an empty sequence.
					yield return ObjectPool.GetObject(o0, o1, o2, o3, facts.Where(d => predicate((TInputData1) o0, (TInputData2) o1, (TInputData3) o2, (TInputData4) o3, d)));
				}
			}
		}

		protected override IEnumerable<FactDescriptor> GetOwnDependencies()
		{
			yield return new FactDescriptor(typeof(TProvidedFact));
		}

		protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
		{
			// The facts are read into a list once, so every row is matched against the same
			// snapshot.
			var facts = library.Facts<TProvidedFact>().ToList();
			Child.Run(library, Combine(data, facts, _predicate));
		}
	}
}
