using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Shared.Common.DomainModel.Commons
{
  /// <summary>
  /// Composes rules for various search conditions which can be 'and' or 'or'-ed.
  /// </summary>
  public static class PredicateBuilder
  {
    /// <summary>
    /// join two expressions with custom merge method
    /// </summary>
    static Expression<T> Build<T>(
      this Expression<T> first,
      Expression<T> second,
      Func<Expression, Expression, Expression> merge)
    {
      // zip parameters (map from parameters of second to parameters of first)
      var map = first.Parameters
        .Select((f, i) => new
        {
          f, s = second.Parameters[i]
        })
        .ToDictionary(p => p.s, p => p.f);

      // replace parameters in the second lambda expression with the parameters in the first
      var secondBody = ArgumentBinder.ReplaceParameters(map, second.Body);

      // create a merged lambda expression with parameters from the first expression
      return Expression.Lambda<T>(merge(first.Body, secondBody), first.Parameters);
    }

    /// <summary>
    /// Creates an 'and' predicate which is initially true.
    /// </summary>
    /// <typeparam name="T">Type of search objects.</typeparam>
    /// <returns>'True' predicate, to be set depending on condition: and('True', 'cond x' and 'cond y')</returns>
    public static Expression<Func<T, bool>> True<T>()
    {
      // Use True as the seed for a chain of And calls, since "true AND x" equals x.
      return param => true;
    }

    /// <summary>
    /// Creates an 'or' predicate which is initially false.
    /// </summary>
    /// <typeparam name="T">Type of search objects.</typeparam>
    /// <returns>'False' predicate, to be set depending on condition: or('False', 'cond x' or 'cond y')</returns>
    public static Expression<Func<T, bool>> False<T>()
    {
      // Use False as the seed for a chain of Or calls, since "false OR x" equals x.
      return param => false;
    }

    /// <summary>
    /// Creates a predicate specified as the argument.
    /// </summary>
    /// <typeparam name="T">Type of search objects.</typeparam>
    public static Expression<Func<T, bool>> Create<T>(Expression<Func<T, bool>> predicate)
    {
      return predicate;
    }

    /// <summary>
    /// joins two 'Func' like expressions using 'and'.
    /// </summary>
    /// <param name="first">first func like expression</param>
    /// <param name="second">second func like expression</param>
    public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
    {
      // AndAlso short-circuits, so the second condition is evaluated only when the first holds.
      return first.Build(second, Expression.AndAlso);
    }

    /// <summary>
    /// joins two 'Func' like expressions using 'or'.
    /// </summary>
    /// <param name="first">first func like expression</param>
    /// <param name="second">second func like expression</param>
    public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
    {
      return first.Build(second, Expression.OrElse);
    }

    /// <summary>
    /// Negates an expression.
    /// </summary>
    public static Expression<Func<T, bool>> Not<T>(this Expression<Func<T, bool>> expression)
    {
      // The original parameters are reused, so the negated lambda stays bound to the same
      // arguments.
      return Expression.Lambda<Func<T, bool>>(Expression.Not(expression.Body), expression.Parameters);
    }

    /// <summary>
    /// Map arguments
    /// </summary>
    private class ArgumentBinder : ExpressionVisitor
    {
      private readonly Dictionary<ParameterExpression, ParameterExpression> map;

      private ArgumentBinder(Dictionary<ParameterExpression, ParameterExpression> map)
      {
        // A null map leaves every parameter unchanged.
        this.map = map ?? new Dictionary<ParameterExpression, ParameterExpression>();
      }

      public static Expression ReplaceParameters(Dictionary<ParameterExpression, ParameterExpression> map,
                                                 Expression expression)
      {
        return new ArgumentBinder(map).Visit(expression);
      }

      protected override Expression VisitParameter(ParameterExpression node)
      {
        // Parameters of the second lambda are swapped for those of the first. Without this, the
        // merged body would refer to a parameter the new lambda does not declare, and compiling or
        // translating it would fail. Parameters not in the map are kept.
        if (map.TryGetValue(node, out var replacement))
          node = replacement;

        return base.VisitParameter(node);
      }
    }
  }
}
