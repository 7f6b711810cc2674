// Stand-in for Prism's Microsoft.Practices.Prism.Logging (ILoggerFacade, Category, Priority, TextLogger), written
// from its callers: the bootstrapper and the module manager report their steps through ILoggerFacade.
namespace Microsoft.Practices.Prism.Logging
{
    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    /// <summary>Writes each entry as one line to a text writer (the console by default).</summary>
    public class TextLogger : ILoggerFacade
    {
        private readonly TextWriter _writer;

        public TextLogger() : this(Console.Out)
        {
        }

        public TextLogger(TextWriter writer)
        {
            _writer = writer ?? throw new ArgumentNullException(nameof(writer));
        }

        public void Log(string message, Category category, Priority priority)
        {
            _writer.WriteLine($"{category.ToString().ToUpperInvariant()}: {message}. Priority: {priority}. Timestamp:{DateTime.Now:u}.");
        }
    }
}
