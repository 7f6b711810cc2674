/*
 * Names three signal cable kinds numbered 0 to 2, each with an uppercase DbString text of its
 * name.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum SignalCableTypeDb
    {
        [DbString("BRAKE")]
        Brake,
        [DbString("ENCODER")]
        Encoder,
        [DbString("TEMPERATURE")]
        Temperature
    }
}
