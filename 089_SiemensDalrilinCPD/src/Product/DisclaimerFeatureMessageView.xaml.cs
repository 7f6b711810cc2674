// Missing view of this part, written from its caller (CpdDesktopPlugin.InitDisclaimerService): shows a disclaimer feature message (headline and text).
namespace Siemens.Dalrilin.CPD.Product
{
    public partial class DisclaimerFeatureMessageView
    {
        public DisclaimerFeatureMessageView()
        {
            InitializeComponent();
        }
    }
}
