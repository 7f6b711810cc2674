/*
 * Navigates to a target given as an id string, an INavigable, or any object.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface INavigator
    {
        void Navigate(string id);

        void Navigate(INavigable device);

        void Navigate(object device);
    }
}
