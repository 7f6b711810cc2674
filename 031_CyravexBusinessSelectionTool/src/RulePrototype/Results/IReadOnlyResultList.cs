/*
 * Declares read-only result collections that narrow by business object, result type or business
 * object type. Every query returns another list, so calls chain, e.g. results.Of<X>().For(obj).
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.RulePrototype.Results
{
    public interface IReadOnlyResultList : IReadOnlyCollection<IResult>
    {
        /// <summary>
        /// Restricted to IBooleanResult types, so the check reads the IsTrue flag; the second
        /// overload limits it to one business object.
        /// </summary>
        bool AnyIsTrue<TResult>() where TResult : IBooleanResult;

        bool AnyIsTrue<TResult>(IBusinessObject obj) where TResult : IBooleanResult;

        IReadOnlyResultList For(IBusinessObject obj);

        IReadOnlyResultList<TResult> For<TResult>(IBusinessObject obj) where TResult : IResult;

        IReadOnlyResultList<TResult> For<TResult>(IBusinessObject obj, Func<TResult, bool> predicate) where TResult : IResult;

        IReadOnlyResultList<TResult> Of<TResult>() where TResult : IResult;

        /// <summary>
        /// List of results, which strictly affect the given businessobject. I.e. only businessobjects of the same type.
        /// </summary>
        IReadOnlyResultList In<TBusinessObject>() where TBusinessObject : IBusinessObject;
    }

    /// <summary>
    /// The out modifier makes this list covariant, so a list of a derived result type can stand
    /// where a list of a base result type is expected.
    /// </summary>
    public interface IReadOnlyResultList<out TResult> : IReadOnlyCollection<TResult> where TResult : IResult
    {
        IReadOnlyResultList<TResult> For(IBusinessObject obj);

        IReadOnlyResultList<TResult> For(IBusinessObject obj, Func<TResult, bool> predicate);

        IReadOnlyResultList<TResult> In<TBusinessObject>() where TBusinessObject : IBusinessObject;
    }
}
