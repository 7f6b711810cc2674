/*
 * Exception type with the usual three constructors: none, a message, or a message wrapping an
 * inner exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern;

public class OrderListException : Exception
{
    public OrderListException()
    {
    }

    public OrderListException(string message) : base(message)
    {
    }

    public OrderListException(string message, Exception inner) : base(message, inner)
    {
    }
}
