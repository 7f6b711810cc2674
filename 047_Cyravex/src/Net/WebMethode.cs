/*
 * Lists two HTTP request methods, GET and POST.
 */
namespace Cyravex.Net
{
    public enum WebMethode
    {
        Get,
        Post,
    }
}
