/*
 * Wraps any object as diagram content, with a flag saying whether it can be copied.
 */
namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class ContentViewModel : SldComponentViewModel
    {
        public object Content { get; set; }

        public bool CanCopy { get; set; }

        public ContentViewModel(object content)
        {
            Content = content;
        }
    }
}
