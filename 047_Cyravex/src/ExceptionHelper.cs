using System.Text;

namespace Cyravex
{
    /// <summary>
    /// Describes an exception and its inner exceptions, outermost first.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Calls <paramref name="describe" /> for the exception and each inner exception and
        /// returns all it wrote.
        /// </summary>
        public static string CreateExceptionDetails(Exception exception, Action<Exception, StringBuilder> describe)
        {
            var builder = new StringBuilder();
            for (var current = exception; current != null; current = current.InnerException)
            {
                describe(current, builder);
            }

            return builder.ToString();
        }
    }
}
