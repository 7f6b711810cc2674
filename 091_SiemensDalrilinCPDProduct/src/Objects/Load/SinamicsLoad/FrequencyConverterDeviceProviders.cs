/*
 * Combines several frequency converter providers behind one IFrequencyConverterDeviceProviders.
 * The constructor drops null providers and subscribes to each remaining one, so their changed and
 * removed events are re-raised with the original sender. Each provider is also sorted by type into
 * the DtConfigurator, Manual or Sizer role. Lookups ask the providers in constructor order, and
 * listing merges their devices; a provider that throws while listing is logged and adds nothing.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad
{
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Models;
    using Siemens.Dalrilin.CPD.Common.Logger;

    using Cyravex.Plugin;

    using Siemens.CPD.LineSideDevices;


    /// <summary>
    /// Class to encapsulate multiple <see cref="IFrequencyConverterDeviceProvider" />
    /// to be consumed by the device agnostic interfaces.
    /// </summary>
    public class FrequencyConverterDeviceProviders :
        IFrequencyConverterDeviceProviders
    {
        /// <summary>
        /// Non-null providers, in the order passed to the constructor; this order decides which
        /// provider answers GetLineSideDevice.
        /// </summary>
        private readonly IFrequencyConverterDeviceProvider[] m_LineSideDeviceProviders;

        public FrequencyConverterDeviceProviders(params IFrequencyConverterDeviceProvider[] lineSideDeviceProviders)
        {
            m_LineSideDeviceProviders = lineSideDeviceProviders.WhereNotNull().ToArray();
            foreach (var provider in m_LineSideDeviceProviders)
            {
                provider.LineSideDeviceChanged += (sender, args) => LineSideDeviceChanged?.Invoke(sender, args);
                provider.LineSideDeviceRemoved += (sender, args) => LineSideDeviceRemoved?.Invoke(sender, args);

                // A debug provider gets no role, and every provider not matched by a case becomes
                // Sizer. If several do, the last one wins. A role with no matching provider stays
                // null.
                switch (provider)
                {
                    case DtDrivesDeviceProvider:
                        DtConfigurator = provider;
                        break;
                    
                    case ManuallyDefinedVfdDeviceProvider:
                        Manual = provider;
                        break;
                    
                    case IDebugLineSideDeviceProvider:
                        break;
                    
                    default:
                        Sizer = provider;
                        break;
                }
            }
        }

        public event EventHandler<LinesideEventArgs>? LineSideDeviceChanged;

        public event EventHandler<LinesideEventArgs>? LineSideDeviceRemoved;

        public string Source { get; } = "Aggregate";

        /// <inheritdoc/>
        public bool CanCreateLineSideDevice { get; }

        /// <summary>
        /// Returns the first non-null result in provider order, or null if no provider knows the
        /// id.
        /// </summary>
        public ILineSideDevice GetLineSideDevice(string id)
        {
            foreach (var provider in m_LineSideDeviceProviders)
            {
                var lineSideDevice = provider.GetLineSideDevice(id);
                if (lineSideDevice != null)
                {
                    return lineSideDevice;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets an <see cref="IEnumerable{T}"/> with all the drive devices supported.
        /// </summary>
        public IEnumerable<ILineSideDevice> GetLineSideDevices()
        {
            return m_LineSideDeviceProviders
                .SelectMany(lineSideDeviceProvier => SafeAccess(lineSideDeviceProvier.GetLineSideDevices));
        }

        public IFrequencyConverterDeviceProvider Sizer { get; }

        public IFrequencyConverterDeviceProvider DtConfigurator { get; }

        public IFrequencyConverterDeviceProvider Manual { get; }

        public IReadOnlyAccessor CreateLineSideDevice(IGraph graph)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Safely accesses function to get line side devices.
        /// If an exception occurs, it's logged and an empty enumerable is returned.
        /// </summary>
        /// <param name="linesideDevicesAccess">The function used to retrieve line-side devices.</param>
        /// <returns>
        /// The line-side devices if successful; otherwise, an empty enumerable.
        /// </returns>
        private static IEnumerable<ILineSideDevice> SafeAccess(Func<IEnumerable<ILineSideDevice>> linesideDevicesAccess)
        {
            try
            {
                // ToArray forces a lazily built sequence to run inside the try, so its exceptions
                // are caught here and not later during SelectMany.
                return linesideDevicesAccess().ToArray();
            }
            catch (Exception ex)
            {
                CPDLogger.Error(ex, "Error reading LineSideDevices", false, true);
                return Enumerable.Empty<ILineSideDevice>();
            }
        }
    }
}
