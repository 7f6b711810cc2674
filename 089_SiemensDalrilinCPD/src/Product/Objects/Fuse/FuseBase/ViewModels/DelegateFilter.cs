/*
 * Adapts any predicate to IFilter<T>: DelegateFilter<T> stores the delegate and Matches forwards
 * each value to it, while the non-generic Create builds one with T inferred from the lambda.
 */
using System;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels
{
    public class DelegateFilter<T> : IFilter<T>
    {
        private readonly Func<T,bool> m_FilterFunc;

        public DelegateFilter(Func<T, bool> filterFunc)
        {
            m_FilterFunc = filterFunc;
        }

        public bool Matches(T value)
        {
            return m_FilterFunc(value);
        }
    }

    public static class DelegateFilter
    {
        public static DelegateFilter<T> Create<T>(Func<T,bool> filterFunc)
        {
            return new DelegateFilter<T>(filterFunc);
        }
    }
}
