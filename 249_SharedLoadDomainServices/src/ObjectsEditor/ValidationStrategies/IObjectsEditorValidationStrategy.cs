/*
 * Contract for a strategy that checks an ObjectData's geometry and its necessary inputs.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Shared.Load.DomainServices.ObjectsEditor.ValidationStrategies;

public interface IObjectsEditorValidationStrategy
{
    void ValidateGeometry(ObjectData objectData);
    void ValidateNecessaryInputs(ObjectData objectData);
}
