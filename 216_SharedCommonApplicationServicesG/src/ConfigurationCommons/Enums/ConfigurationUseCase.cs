namespace Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;

/// <summary>
/// Enums in AS and DOM are characterized by the string "is used to..."
/// This defines in which use case a new Configuration should be created.
/// </summary>
public enum ConfigurationUseCase
    {
        /// <summary>
        /// Is used to Reset the Configuration.
        /// If one configuration is already loaded, this useCase creates a copy of the underlying configuration. 
        /// </summary>
        Reset,
        /// <summary>
        /// Is used to modify a Configuration.
        /// If one configuration is already loaded, this useCase reuses and modifies the underlying configuration. 
        /// </summary>
        Other
    }
