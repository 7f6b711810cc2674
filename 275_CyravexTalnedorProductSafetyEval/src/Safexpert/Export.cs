/*
 * Turns the in-memory safety evaluation root into an exchange file object with a single project,
 * one hazard zone per exported area and one measure per exported function. Ids carry across
 * unchanged: the root's file id becomes the file id, the root id becomes the project id, and area
 * and function ids become zone and measure ids, which Import reads back. Optional area and
 * function lists narrow the export, and a null list exports everything. Callers build the
 * exporter, then call CreateSafetyEvaluationExchangeFile, which drives the other methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert {
    public class Export {
        private readonly IReadOnlyGraph _graph;
        private readonly Root           _root;
        /// <summary>
        /// Null means there is no area filter, so every area of the root is exported.
        /// </summary>
        private readonly List<Area>     _areasToExport;
        /// <summary>
        /// Null means there is no function filter; when set, it is checked inside every exported
        /// area.
        /// </summary>
        private readonly List<Model.Function> _functionsToExport;

        public Export(IReadOnlyGraph graph, Root root, IEnumerable<Area>? areasToExport = null, IEnumerable<Model.Function>? functionsToExport = null) {
            _graph = graph;
            _root = root;
            // ToList runs the passed sequence once, so a lazy query is not re-evaluated on each
            // Contains check during export.
            _areasToExport = areasToExport != null ? areasToExport.ToList() : null;
            _functionsToExport = functionsToExport != null ? functionsToExport.ToList() : null;
        }

        private HazardZone CreateHazardZone(Area area) {
            var hazardZone = new HazardZone {
                                                Id = area.Id,
                                                Name = area.Name,
                                                Description = area.Description ?? "",
                                            };

            foreach (var function in area.Functions) {
                if (_functionsToExport != null && !_functionsToExport.Contains(function)) {
                    continue;
                }
                
                var measure = CreateMeasure(function, area);
                hazardZone.Measures.Add(measure);
            }

            return hazardZone;
        }

        private static Measure CreateMeasure(Model.Function function, Area area) {
            var measure = new Measure {
                                          Id = function.Id,
                                          Name = function.Name,
                                          Description = function.Description ?? "",
                                      };

            // Only the two handled standards get level data: an IEC 62061 area fills the SIL block
            // and an ISO 13849-1 area fills the PL block. Any other standard leaves the measure
            // with only its id, name and description.
            if (area.Standard == SafetyStandard.Iec62061) {
                Mapping.TstToSafexpert.Sil.SetSilValues(measure, function);
                measure.SafetyIntegrityLevel.ReachedLevel = Mapping.TstToSafexpert.Sil.ReachedSil(function.SafetyIntegrityLevel);
                measure.SafetyIntegrityLevel.Revision = SafetyIntegrityLevelRevision.Iec62061_2021;
            }
            else if (area.Standard == SafetyStandard.Iso138491) {
                Mapping.TstToSafexpert.Pl.SetPlValues(measure, function);
                measure.PerformanceLevel.ReachedLevel = Mapping.TstToSafexpert.Pl.ReachedPl(function.PerformanceLevel);
                measure.PerformanceLevel.Revision = PerformanceLevelRevision.en_iso_13849_1_2023;
            }

            return measure;
        }

        private Project CreateProject() {
            return new Project {
                                   Name = GetProjectName(),
                                   Description = "",
                                   LastChangedBy = _graph.GetProject().EditorName,
                                   LastChanged = _graph.GetProject().LastWriteTime,
                                   Id = _root.Id,
                                   ProjectNumber = "",
                               };
        }
        public SafetyEvaluationExchangeFile CreateSafetyEvaluationExchangeFile() {
            var file = new SafetyEvaluationExchangeFile {
                Id = _root.FileId,
            };

            var project = CreateProject();
            file.Projects.Add(project);

            // Hazard zones keep the order of root.Areas, and a filtered-out area is skipped
            // together with all of its functions.
            foreach (var area in _root.Areas) {
                if (_areasToExport != null && !_areasToExport.Contains(area)) {
                    continue;
                }
                
                var hazardZone = CreateHazardZone(area);
                project.HazardZones.Add(hazardZone);
            }

            return file;
        }

        private string GetProjectName() {
            // The name falls back from the ProjectTitle property to the project name. "Project" is
            // used only when that name is null, so an empty name comes back as an empty string.
            var projectName = _graph.GetProject().GetProperty("ProjectTitle");
            if (string.IsNullOrEmpty(projectName)) {
                projectName = _graph.GetProject().GetName();
            }
            return projectName ?? "Project";
        }
    }
}
