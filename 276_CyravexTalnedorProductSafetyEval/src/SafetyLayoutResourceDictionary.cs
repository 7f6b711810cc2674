using System.Windows;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin
{
    // Partial class for code behind.
    partial class SafetyLayoutResourceDictionary : ResourceDictionary
    {
    
    }
}
