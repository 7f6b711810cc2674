/*
 * Gets an IGraphicPresenter for a source object and an image-type string.
 */
using System.Windows.Controls;


namespace Cyravex.Windows
{

    public interface IGraphicPresenterService
    {

        IGraphicPresenter GetGraphicPresenter(object source, string imageType);

    }

}
