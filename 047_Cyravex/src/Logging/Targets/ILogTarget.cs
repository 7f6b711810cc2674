/*
 * Contract that every log target implements: write one entry.
 */
namespace Cyravex.Logging.Targets
{
    public interface ILogTarget
    {
        void Log(Log entry);
    }
}
