/*
 * Non-generic state contract exposing its input keys through an untyped enumerator.
 */
using System.Collections;

namespace Cyravex.State
{
    public interface IInputKeyValuesState
    {
        IEnumerator GetInputKeysEnumerator();
    }
}
