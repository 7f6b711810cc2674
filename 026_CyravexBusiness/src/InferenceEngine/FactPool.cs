/*
 * Keeps reusable Fact instances in one concurrent stack per runtime type, so facts can be taken
 * and returned from several threads. Get pops from the requested type's stack, or creates a new
 * instance; GiveBack pushes onto the stack for the given type, creating that stack on first use.
 */
using System;
using System.Collections.Concurrent;

namespace Cyravex.Business.InferenceEngine
{
    public static class FactPool
    {
        private static readonly ConcurrentDictionary<Type, ConcurrentStack<Fact>> PoolMap = new ConcurrentDictionary<Type, ConcurrentStack<Fact>>();

        public static TFact Get<TFact>()
            where TFact : Fact, new()
        {
            return GetInternal<TFact>();
        }

        private static TFact GetInternal<TFact>()
            where TFact : Fact, new()
        {
            if (PoolMap.GetOrAdd(typeof(TFact), t => new ConcurrentStack<Fact>()).TryPop(out var fact))
            {
                // If the popped object is not a TFact, it is dropped and a fresh instance is
                // created.
                TFact result = fact as TFact;
                if (result == null)
                    result = new TFact();
                // The popped instance is returned without any reset here, so callers set every
                // field they rely on.
                return result;
            }

            return new TFact();
        }

        public static void GiveBack<TFact>(TFact fact)
            where TFact : Fact
        {
            // The runtime type is used, so a derived fact is pooled under its own type and is only
            // handed out by Get for that exact type.
            GiveBack(fact, fact.GetType());
        }

        public static void GiveBack(Fact fact, Type type)
        {
            PoolMap.GetOrAdd(type, t => new ConcurrentStack<Fact>()).Push(fact);
        }
    }
}
