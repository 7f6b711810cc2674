/*
 * The constructor creates the markup-declared elements; the class is excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class CompactStarterView
{
    public CompactStarterView()
    {
        InitializeComponent();
    }
}
