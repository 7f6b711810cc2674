using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    /// <summary>
    /// Implements forward and backward chaining.
    /// </summary>
    /// <typeparam name="TData">The Object type providing additional information for rules.</typeparam>
    public class Processor<TData>
    {
        /// <summary>
        /// The rule list is copied once at construction, so later changes to the caller's sequence
        /// do not affect which rules are evaluated or searched.
        /// </summary>
        private readonly IReadOnlyCollection<Rule<TData>> _rules;

        /// <summary>
        /// Initializes a new instance of the <see cref="Processor{TData}"/> class.
        /// </summary>
        /// <param name="library">Object containing facts.</param>
        /// <param name="rules">Rule implementations that will be evaluated.</param>
        /// <param name="data">Object with additional data for rules.</param>
        public Processor(ILibrary library, IEnumerable<Rule<TData>> rules, TData data)
        {
            Library = library;
            // Materializing here also means a lazy rule sequence is enumerated only once, before
            // SetData runs on each rule.
            _rules = rules.ToList();

            // Every rule receives the same data object before any evaluation; rules created
            // elsewhere and not passed in never get it.
            foreach (var rule in _rules)
            {
                rule.SetData(data);
            }
        }

        /// <summary>
        /// Gets the library with facts that might change during processing.
        /// </summary>
        public ILibrary Library { get; }

        /// <summary>
        /// Removes all facts from the library that could contain results of a rule with the specified result type.
        /// </summary>
        /// <typeparam name="T">The Type of facts to be removed.</typeparam>
        public void RemoveDependentFacts<T>() where T : Fact
        {
            RemoveDependentFacts(new FactDescriptor(typeof(T)));
        }

        /// <summary>
        /// Removes all facts from the library that could contain results of a rule with the specified result type.
        /// </summary>
        /// <param name="descriptor">The descriptor of facts that should be removed.</param>
        public void RemoveDependentFacts(FactDescriptor descriptor)
        {
            // The set both collects every type to remove and stops revisiting a type, so cyclic
            // dependencies between rules still terminate.
            var resultTypes = new HashSet<FactDescriptor>();
            var typesToRemove = new Stack<FactDescriptor>();
            // The starting descriptor itself is not added to resultTypes, so facts of that type
            // stay in the library unless some rule also produces it.
            typesToRemove.Push(descriptor);

            while (typesToRemove.Count > 0)
            {
                var currentType = typesToRemove.Pop();

                // A rule is followed when it depends on the popped type; its result types then
                // become new starting points, so removal spreads transitively.
                var rules = _rules.Where(r => r.GetDependencies().Contains(currentType));

                foreach (var rule in rules)
                {
                    foreach (var result in rule.GetResultTypes())
                    {
                        // Add returns false for a type already seen, which keeps each type pushed
                        // at most once.
                        if (resultTypes.Add(result))
                        {
                            typesToRemove.Push(result);
                        }
                    }
                }
            }

            // Removal happens only after the whole closure is known, so rule dependencies are read
            // against an unchanged library.
            foreach (var type in resultTypes)
            {
                Library.Remove(type);
            }
        }

        /// <summary>
        /// Applies all necessary rules sequentially until a certain fact is made.
        /// </summary>
        /// <param name="proxy">The proxy library that checks the current rule against locally added facts</param>
        /// <param name="currentResult">The searched fact.</param>
        /// <param name="predicate">A <see cref="System.Predicate{Fact}"/> that is used to check the found facts in the library.</param>
        private void BackwardChain(BackwardChainingLibraryProxy proxy, FactDescriptor currentResult,
            Predicate<Fact> predicate)
        {
            // Rules are tried in list order and the search stops at the first rule whose
            // evaluation yields a matching fact, so later producers are not run.
            foreach (var rule in _rules.Where(r => r.GetResultTypes().Contains(currentResult)))
            {
                // Evaluation goes through the proxy, so any fact the rule reads triggers backward
                // chaining for that fact type first.
                rule.Evaluate(proxy);
                if (CheckLibraryForFact(currentResult, predicate))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Determines if the specified descriptor is part of the library and satisfies the predicate.
        /// </summary>
        /// <param name="descriptor">The descriptor to find.</param>
        /// <param name="predicate">The predicate to apply to found facts.</param>
        /// <returns>A value indicating whether fact is part of the library.</returns>
        private bool CheckLibraryForFact(FactDescriptor descriptor, Predicate<Fact> predicate)
        {
            foreach (var fact in Library.Facts(descriptor))
            {
                // A null predicate accepts any fact of the descriptor, so the first fact found is
                // enough.
                if (predicate == null)
                    return true;

                if (predicate(fact))
                {
                    return true;
                }
            }

            // Also reached when the library holds no facts of the descriptor.
            return false;
        }

        /// <summary>
        /// Derives new facts from rules.
        /// </summary>
        /// <remarks>
        /// After executing this method, the library will contain the initial set of facts as well as all derived facts.
        /// </remarks>
        /// <returns>The library containing all facts.</returns>
        public IEnumerable<Fact> ForwardChain()
        {
            return ForwardChainUnsorted();
        }

        private IEnumerable<Fact> ForwardChainUnsorted()
        {
            // The first pass evaluates every rule; later passes only rules that depend on a type
            // added in the pass before.
            var rulesToEvaluate = _rules;

            do
            {
                // A fresh proxy per pass, so Additions holds only facts added in this pass.
                var libraryProxy = new ForwardChainingLibraryProxy(Library);

                foreach (var rule in rulesToEvaluate)
                {
                    rule.Evaluate(libraryProxy);
                }

                // The loop ends when a pass adds nothing new, because Add on the proxy records
                // only facts the library accepted.
                rulesToEvaluate = GetRulesDependingOn(libraryProxy.Additions).ToList();

            } while (rulesToEvaluate.Count > 0);

            return Library.Content;
        }

        private IEnumerable<Rule<TData>> GetRulesDependingOn(IReadOnlyCollection<Fact> facts)
        {
            // No additions means no rule needs another pass, which ends the forward-chaining loop.
            if (facts.Count == 0)
            {
                return Enumerable.Empty<Rule<TData>>();
            }

            // Descriptors are built from each fact's runtime type, so a rule declaring a base type
            // as its dependency does not match a derived fact here.
            var descriptors = facts.Select(f => f.GetType()).Distinct().Select(t => new FactDescriptor(t));
            return _rules.Where(r => r.GetDependencies().Intersect(descriptors).Any());
        }
        
        /// <summary>
        /// Determines if an fact of the specified type exists in the library.
        /// </summary>
        /// <remarks>
        /// This method executes backward chaining in order to find the missing fact.
        /// </remarks>
        /// <typeparam name="TFact">The Type of fact to be found.</typeparam>
        /// <returns>A value indicating whether fact exists in the library.</returns>
        public bool HasFact<TFact>() where TFact : Fact
        {
            // The cast picks the generic overload; a null predicate is passed on as null and
            // accepts any fact of TFact.
            return HasFact((Predicate<TFact>) null);
        }

        /// <summary>
        /// Determines if an fact of the specified type and predicate exists in the library.
        /// </summary>
        /// <remarks>
        /// This method executes backward chaining in order to find the missing fact.
        /// </remarks>
        /// <typeparam name="TFact">The Type of fact to be found.</typeparam>
        /// <returns>A value indicating whether fact exists in the library.</returns>
        public bool HasFact<TFact>(Predicate<TFact> predicate) where TFact : Fact
        {
            return HasFact(new FactDescriptor(typeof(TFact)), WrapPredicate(predicate));
        }

        /// <summary>
        /// Determines if an fact of the specified descriptor exists in the library.
        /// </summary>
        /// <param name="descriptor">The type of fact to be found.</param>
        /// <returns>A value indicating whether fact exists in the library.</returns>
        public bool HasFact(FactDescriptor descriptor)
        {
            return HasFact(descriptor, predicate: null);
        }

        /// <summary>
        /// Determines if an fact of the specified type and predicate exists in the library.
        /// </summary>
        /// <remarks>
        /// This method executes backward chaining in order to find the missing fact.
        /// </remarks>
        /// <param name="descriptor">The type of fact to be found.</param>
        /// <param name="predicate">The predicate to apply after the fact was found.</param>
        /// <returns>A value indicating whether fact exists in the library.</returns>
        public bool HasFact(FactDescriptor descriptor, Predicate<Fact> predicate)
        {
            // Facts already present are checked first so rules are only evaluated when nothing
            // matches.
            if (CheckLibraryForFact(descriptor, predicate))
            {
                return true;
            }

            var libraryProxy = new BackwardChainingLibraryProxy(Library, this);
            BackwardChain(libraryProxy, descriptor, predicate);
            // The library is checked again after chaining because BackwardChain only reports
            // through the facts it added.
            return CheckLibraryForFact(descriptor, predicate);
        }

        private static Predicate<Fact> WrapPredicate<TFact>(Predicate<TFact> p) where TFact : Fact
        {
            // Returning null instead of a wrapper keeps the accept-any meaning of a null predicate
            // downstream.
            if (p == null)
            {
                return null;
            }

            // The type test rejects facts of the descriptor that are not TFact instead of throwing
            // on a cast.
            return f => f is TFact fact && p(fact);
        }

        /// <summary>
        /// ILibrary proxy that allows to add facts, without adding it to the library.
        /// </summary>
        private class BackwardChainingLibraryProxy : ILibrary
        {
            private readonly ILibrary _library;
            private readonly Processor<TData> _processor;
            private readonly HashSet<FactDescriptor> _inProgress = new HashSet<FactDescriptor>();

            /// <summary>
            /// Initializes a new instance of the <see cref="BackwardChainingLibraryProxy"/> class.
            /// </summary>
            /// <param name="library">The library to proxy.</param>
            /// <param name="processor">The processor to use for backward chaining.</param>
            public BackwardChainingLibraryProxy(ILibrary library, Processor<TData> processor)
            {
                _library = library;
                _processor = processor;
            }

            public IReadOnlyCollection<Fact> Content => _library.Content;

            public bool Add<T>(T fact) where T : Fact
            {
                // Facts added by rules go straight into the base library, so backward-chained
                // results stay after the query.
                return _library.Add(fact);
            }

            public void Clear()
            {
                _library.Clear();
            }

            public IEnumerable<T> Facts<T>()
            {
                // Each read first runs backward chaining for the requested type, so a rule's
                // inputs are derived on demand; the predicate is not passed to the chain.
                Chain(new FactDescriptor(typeof(T)));
                return _library.Facts<T>();
            }

            public IEnumerable<Fact> Facts(FactDescriptor descriptor)
            {
                Chain(descriptor);
                return _library.Facts(descriptor);
            }

            public IEnumerable<T> Facts<T>(Func<T, bool> predicate) where T : Fact
            {
                Chain(new FactDescriptor(typeof(T)));
                return _library.Facts(predicate);
            }

            private void Chain(FactDescriptor descriptor)
            {
                // A type already being chained is not chained again, so cyclic rules terminate.
                if (!_inProgress.Add(descriptor))
                {
                    return;
                }

                try
                {
                    _processor.BackwardChain(this, descriptor, null);
                }
                finally
                {
                    _inProgress.Remove(descriptor);
                }
            }

            public void Remove(FactDescriptor descriptor)
            {
                _library.Remove(descriptor);
            }

            public void Remove<T>(T fact) where T : Fact
            {
                _library.Remove(fact);
            }

            public void Remove<T>() where T : Fact
            {
                _library.Remove<T>();
            }

            public void Remove<T>(Func<T, bool> predicate) where T : Fact
            {
                _library.Remove(predicate);
            }

            public void Trim()
            {
                _library.Trim();
            }
        }

        /// <summary>
        /// ILibrary proxy that does not modify the base library and keeps track of recently made additions.
        /// </summary>
        private class ForwardChainingLibraryProxy : ILibrary
        {
            private readonly ILibrary _library;

            /// <summary>
            /// Only facts the base library accepted are recorded here; rejected duplicates do not
            /// trigger another pass.
            /// </summary>
            private readonly List<Fact> _recentAdditions = new List<Fact>();

            /// <summary>
            /// Initializes a new instance of the <see cref="ForwardChainingLibraryProxy"/> class.
            /// </summary>
            /// <param name="library">The library to proxy.</param>
            public ForwardChainingLibraryProxy(ILibrary library)
            {
                _library = library;
            }

            public IReadOnlyCollection<Fact> Additions => _recentAdditions;

            public IReadOnlyCollection<Fact> Content => _library.Content;

            public bool Add<T>(T fact) where T : Fact
            {
                // A false return from the library, read as a fact already present, is passed on
                // without being recorded as an addition.
                if (!_library.Add(fact))
                {
                    return false;
                }

                _recentAdditions.Add(fact);
                return true;
            }

            public void Clear()
            {
                _library.Clear();
            }

            public IEnumerable<T> Facts<T>()
            {
                return _library.Facts<T>();
            }

            public IEnumerable<Fact> Facts(FactDescriptor descriptor)
            {
                return _library.Facts(descriptor);
            }

            public IEnumerable<T> Facts<T>(Func<T, bool> predicate) where T : Fact
            {
                return _library.Facts(predicate);
            }

            public void Remove(FactDescriptor descriptor)
            {
                _library.Remove(descriptor);
            }

            public void Remove<T>(T fact) where T : Fact
            {
                _library.Remove(fact);
            }

            public void Remove<T>() where T : Fact
            {
                _library.Remove<T>();
            }

            public void Remove<T>(Func<T, bool> predicate) where T : Fact
            {
                _library.Remove(predicate);
            }

            public void Trim()
            {
                _library.Trim();
            }
        }
    }
}
