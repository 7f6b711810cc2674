/*
 * Per-PPU lookups for basic and maximum axis counts, two model checks, application area, layout
 * and mounting position. It also gives a total axis limit from a software filter model and the
 * software with the highest remove priority.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
internal interface ISinumerik808DataProvider : ISinumerikDataProvider
{
    int BasicAxisCount(string ppu);

    bool Is15X3(string ppu);

    bool Is16X3(string ppu);

    int MaximumAxisCount(string ppu);

    int MaximumTotalAxisCount(FilterSoftwareModel808DA model);

    ApplicationArea PpuApplicationArea(string ppu);

    Layout PpuLayout(string ppu);

    MountingPosition PpuMountingPosition(string ppu);

    string SoftwareWithHighestRemovePriority(SoftwareList softwareList);
}
