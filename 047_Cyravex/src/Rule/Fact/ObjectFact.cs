/*
 * Minimal fact holding one object, set in the constructor, read-only afterwards.
 */
namespace Cyravex.Rule.Fact
{
    public class ObjectFact<T> : IObjectFact<T>
    {
        public ObjectFact(T obj)
        {
            Object = obj;
        }

        public T Object { get; private set; }
    }
}
