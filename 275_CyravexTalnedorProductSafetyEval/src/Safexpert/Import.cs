/*
 * Builds an in-memory root from an exchange file JSON string, reversing what Export writes. Parse
 * deserializes the text and requires exactly one project. FromJson then maps each hazard zone to
 * an area and each measure to a function, copying ids, names and descriptions. Each area's
 * standard is inferred from which level blocks its measures carry, and parse and structure
 * problems surface as FileFormatException.
 */
using System;
using System.Linq;

using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert {
    public class Import {

        public static Model.Root FromJson(string json, ISafetyValuesService safetyValuesService) {
            var safetyEvaluationExchangeFile = Parse(json);

            // Parse has already rejected files with zero or several projects, so First picks the
            // only one.
            var project = safetyEvaluationExchangeFile.Projects.First();

            var root = new Model.Root {
                Id = project.Id,
                FileId = safetyEvaluationExchangeFile.Id
            };

            foreach(var hazardZone in project.HazardZones) {

                var standard = GetStandard(hazardZone);
                var area = CreateArea(hazardZone, standard);
                foreach(var measure in hazardZone.Measures) {
                    var function = CreateFunction(measure);
                    // Each function is tied to the new root and the values service before it joins
                    // its area, and the root passed is the one still being filled.
                    function.SetContext(root, safetyValuesService);
                    area.Functions.Add(function);
                }

                root.Areas.Add(area);
            }

            return root;

        }

        private static Area CreateArea(HazardZone hazardZone, SafetyStandard standard) {

            return new Model.Area {
                                      Name = hazardZone.Name,
                                      Description = hazardZone.Description,
                                      Id = hazardZone.Id,
                                      Standard = standard
                                  };
        }

        private static Model.Function CreateFunction(Safexpert.Data.Measure measure) {
            var function = new Model.Function {
                                                   Name = measure.Name,
                                                   Description = measure.Description,
                                                   Id = measure.Id
                                               };

            // Both blocks are mapped when present, but GetStandard has already thrown for any zone
            // where SIL and PL both occur, so only one of them applies per area.
            if (measure.SafetyIntegrityLevel != null) {
                Mapping.SafexpertToTst.Sil.SetSilValues(function, measure);
            }

            if (measure.PerformanceLevel != null) {
                Mapping.SafexpertToTst.Pl.SetPlValues(function, measure);
            }

            return function;
        }

        private static SafetyStandard GetStandard(HazardZone hazardZone) {
            // The standard is decided per zone. For example, three measures that all have SIL
            // blocks give IEC 62061, one SIL measure plus one PL measure throws, and a zone with
            // no measures at all throws "no standard".
            var hasSil = hazardZone.Measures.Any(_ => _.SafetyIntegrityLevel != null);
            var hasPl = hazardZone.Measures.Any(_ => _.PerformanceLevel != null);

            if (hasSil && hasPl) {
                throw new System.IO.FileFormatException("mixed standards in area");
            }

            if (!hasSil && !hasPl) {
                throw new System.IO.FileFormatException("no standard");
            }

            return hasSil==false ? SafetyStandard.Iso138491 : SafetyStandard.Iec62061;
        }

        private static SafetyEvaluationExchangeFile Parse(string json) {
            SafetyEvaluationExchangeFile safetyEvaluationExchangeFile;

            try {
                safetyEvaluationExchangeFile = SafetyEvaluationExchangeFile.FromJson(json);
            }
            catch(Exception e) {
                throw new System.IO.FileFormatException("error while parsing", e);
            }

            if (safetyEvaluationExchangeFile.Projects.Count == 0)
                throw new System.IO.FileFormatException("no project");
            if (safetyEvaluationExchangeFile.Projects.Count > 1)
                throw new System.IO.FileFormatException("more than one project");

            return safetyEvaluationExchangeFile;
        }
    }
}
