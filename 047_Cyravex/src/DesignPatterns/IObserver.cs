/*
 * Observer contract with one callback taking the updated subject as sender and an untyped
 * argument.
 */
namespace Cyravex.DesignPatterns
{
    public interface IObserver
    {
        void ObserverSubjectUpdated(object sender, object arg);
    }
}
