/*
 * Extends the device contract with adding one software accessory by MLFB and removing several at
 * once.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;
internal interface ISinumerikOneDevice : ISinumerikDevice
{
    void RemoveSoftwareAccessory(IEnumerable<string> mlfbs);

    void AddSoftwareAccessory(string mlfb);
}
