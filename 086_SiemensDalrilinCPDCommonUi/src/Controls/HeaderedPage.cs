// A configurator page of the designer: a header above the page content.
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Common.Ui.Controls;

public class HeaderedPage : HeaderedContentControl
{
}
