/*
 * Objects fact subtype adding no members; its constructor forwards the sequence unchanged.
 */
namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;

    public class FindUseagesFact<T> : ObjectsFact<T>
    {
        public FindUseagesFact(IEnumerable<T> objects) : base(objects)
        {
        }
    }
}
