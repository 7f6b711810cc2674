using System;

namespace Cyravex.SelectionTool.Platform.Factories
{
    /// <summary>
    ///     Base Factory, which just creates the object.
    /// </summary>
    /// <typeparam name="T">Type of the To-be-created object.</typeparam>
    public class Factory<T> : IFactory<T>
    {
        /// <summary>
        /// The function is called on every Create, so each call may return a new object.
        /// </summary>
        private readonly Func<T> _func;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Factory{T}" /> class.
        /// </summary>
        /// <param name="func">Factory-function.</param>
        public Factory(Func<T> func)
        {
            _func = func;
        }

        /// <inheritdoc cref="IFactory{T}.Create" />
        public T Create()
        {
            return _func();
        }
    }
}
