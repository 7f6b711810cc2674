/*
 * An argument exception that carries only a message.
 */
namespace Cyravex.Business.SelectionTool.Model.Catalog.Exception;

public class InvalidDeviceTypeIdException : ArgumentException
{
    public InvalidDeviceTypeIdException(string message):base(message)
    {
        
    }
}
