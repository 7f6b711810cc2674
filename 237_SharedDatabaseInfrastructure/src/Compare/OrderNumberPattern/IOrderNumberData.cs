/*
 * A value of type T that can be equality-compared and merged with another one.
 */
using System;

namespace Shared.Database.Infrastructure.Compare.OrderNumberPattern
{
    public interface IOrderNumberData<T> : IEquatable<IOrderNumberData<T>>
    {
        T Value { get; }

        IOrderNumberData<T> Merge(IOrderNumberData<T> other);
    }
}
