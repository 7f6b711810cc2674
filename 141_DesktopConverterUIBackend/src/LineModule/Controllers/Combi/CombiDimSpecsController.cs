/*
 * Holds the combi line module's flag for considering IGBT capability at low output frequencies.
 * Initialize loads the flag from the line module, and DimSpecsChanged is raised only when the
 * value actually changes.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi
{
    public class CombiDimSpecsController :IController
    {
        private readonly ILineModule _lineModule;

        private bool _considerLowOutputFrequency;

        public event EventHandler DimSpecsChanged;

        /// <summary>
        /// Considers IGBT capability also for low output frequencies
        /// </summary>
        public bool ConsiderLowOutputFrequency
        {
            get { return _considerLowOutputFrequency; }
            set
            {
                // Assigning the current value returns early, so SetDimSpecs or Initialize with an
                // unchanged value raises no event.
                if (value.Equals(_considerLowOutputFrequency))
                {
                    return;
                }
                _considerLowOutputFrequency = value;
                DimSpecsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public CombiDimSpecsController(ILineModule lineModule)
        {
            _lineModule = lineModule;
        }


        public void SetDimSpecs(bool considerIgbtLowOutputFrequency)
        {
            ConsiderLowOutputFrequency = considerIgbtLowOutputFrequency;
        }

        public void Initialize()
        {
            // Without dimensioning specifications the flag falls back to false. Starting from the
            // default false, the event fires here only if the stored value is true.
            ConsiderLowOutputFrequency = _lineModule.GetDimensioningSpecifications()?.ConsiderIGBTLowOutputFrequency ?? false;

        }

        public void Deinitialize()
        {
           
        }
    }
}
