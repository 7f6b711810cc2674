using System;
using System.Linq;
using Shared.Base.GuidPool;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Newtonsoft.Json;
using System.Collections.Generic;
using Shared.Load.DomainServices.ObjectsEditor;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    public class ObjectsEditorContainsInvalidDataRule : GraphTriggeredRuleBase<IList<PersistedObjectData>>
    {
        #region IRuleBase

        public override string ActualPropertyName => "ObjectEditorData";
        public override Guid RuleId => Guid.Parse("6A2A1B04-79DF-4BBF-AA58-F7B2FA38CAA5");
        public override Guid ActualDeviceTypeId => Guids4Plugin.MechanicalSystemDeviceTypeId;

        protected override string Message => "ID_Validation_InvalidObjectsEditor";
        protected override string DebugMessage => "Mechanics data cannot be restored from storage.";

        /// <summary>
        /// Then always passes a newly built set, so the set is not null here even though this
        /// version does not test for it.
        /// </summary>
        protected override void StatusSetting(ISet<IReadOnlyDevice> DeviceToBeChecked, IStatusCalculationService statusCalculationService)
        {
            foreach (var device in DeviceToBeChecked)
            {
                var displayName = string.Empty;
                var displayMessage = string.Empty;
                var calculationResult = CalculationResultType.None;

                var storedData = device.GetProperty(ActualPropertyName);

                IList<PersistedObjectData> deserialized = null;
                if (storedData != null)
                {
                    // Malformed JSON is caught and reported as Error with an empty title and
                    // message, so a parse failure shows up as an error instead of throwing.
                    try
                    {
                        deserialized = JsonConvert.DeserializeObject<IList<PersistedObjectData>>(storedData);
                    }
                    catch (Exception)
                    {
                        statusCalculationService.UpdateResult(device.Id, RuleId, new TstCalculationResult(displayName, displayMessage, CalculationResultType.Error));
                        return;
                    }
                }

                // A missing property, a JSON null or an empty list all end with None and empty
                // text.
                if (deserialized != null)
                {
                    foreach (var item in deserialized)
                    {
                        var mapper = MechanicalSystemPersistenceMapper.ToDomain(item);
                        if (!mapper.AllValid())
                        {
                            displayMessage = Message;
                            calculationResult = CalculationResultType.Error;
                            // One invalid entry is enough, and the remaining entries are not
                            // mapped.
                            break;
                        }
                    }
                }

                statusCalculationService.UpdateResult(device.Id, RuleId, new TstCalculationResult(displayName, displayMessage, calculationResult));
            }
        }
        #endregion
    }
}
