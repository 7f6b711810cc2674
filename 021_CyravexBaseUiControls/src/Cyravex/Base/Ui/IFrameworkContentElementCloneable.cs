using System.Windows;

namespace Cyravex.Base.Ui
{
    /// <summary>
    /// In case the <see cref="FrameworkContentElement"/> cannot configure itself, this interface clones
    /// any <see cref="FrameworkContentElement"/> with all its parameters.
    /// </summary>
    /// <typeparam name="T">The current type to be cloned</typeparam>
    public interface IFrameworkContentElementCloneable<out T>
        where T : FrameworkContentElement
    {
        /// <summary>
        ///     Creates a new instance of type <see cref="T"/> with all its parameters <code>T.Clone(this)</code>
        /// </summary>
        T Clone();
    }
}
