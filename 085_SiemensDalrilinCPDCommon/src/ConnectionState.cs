/*
 * Two connection states; Connected is zero, so it is the default.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ConnectionState
    {
        Connected,
        NotConnected
    }
}
