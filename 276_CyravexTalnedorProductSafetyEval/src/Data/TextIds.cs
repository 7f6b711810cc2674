/*
 * Defines the text ids of the plugin as dot-separated, compile-time string constants, grouped by
 * nested structs that serve only as namespaces. In each struct, Self is the struct's own simple
 * name and InnerPath is the parent path plus Self, so a leaf such as EditArea.AreaName becomes
 * "SafetyEvaluation.EditArea.AreaName". Most segments come from nameof, so renaming a struct or
 * constant quietly changes the key string, and any text stored under the old key stops matching. A
 * few keys use literal segments instead, so their strings differ from their constant names.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data
{
    /// <summary>
    /// The struct has no instance members and acts only as a container. Because the members are
    /// const, C# inlines their values into every calling assembly at compile time, so a changed key
    /// reaches callers only after they are rebuilt.
    /// </summary>
    public struct TextIds
    {
        /// <summary>
        /// Top-level keys carry no prefix: nameof yields the plain member name, so Yes is just
        /// "Yes" and No is "No". These differ from the prefixed Yes and No under
        /// Report.Details.Component.WellTriedComponents.
        /// </summary>
        public const string Yes = nameof(Yes);
        public const string No = nameof(No);

        /// <summary>
        /// Root of the prefixed keys: every InnerPath below starts with "SafetyEvaluation", taken
        /// either from nameof of this struct or from a parent InnerPath that does.
        /// </summary>
        public struct SafetyEvaluation
        {
            /// <summary>
            /// This struct declares no InnerPath, so nested structs build their prefix from
            /// nameof(SafetyEvaluation) directly rather than from a parent path.
            /// </summary>
            public const string Self = nameof(SafetyEvaluation);
            /// <summary>
            /// A leaf directly under the root, giving "SafetyEvaluation.RemoveVdma".
            /// </summary>
            public const string RemoveVdma = nameof(SafetyEvaluation) + "." + nameof(RemoveVdma);

            public struct EditArea
            {
                /// <summary>
                /// Self holds only the simple name "EditArea"; code that needs the full prefix must
                /// use InnerPath instead.
                /// </summary>
                public const string Self = nameof(EditArea);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.EditArea", the prefix of the three leaves below.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string AreaName = InnerPath + "." + nameof(AreaName);
                public const string Description = InnerPath + "." + nameof(Description);
                /// <summary>
                /// Gives "SafetyEvaluation.EditArea.NewSafetyFunction", a separate key from the
                /// NewFunction struct's path "SafetyEvaluation.NewFunction".
                /// </summary>
                public const string NewSafetyFunction = InnerPath + "." + nameof(NewSafetyFunction);
            }

            public struct EditFunction
            {
                public const string Self = nameof(EditFunction);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Area = InnerPath + "." + nameof(Area);
                public const string FunctionDescription = InnerPath + "." + nameof(FunctionDescription);
                public const string FunctionName = InnerPath + "." + nameof(FunctionName);
                /// <summary>
                /// Whichever symbol nameof binds to here, it yields only the simple name. The key
                /// is therefore "SafetyEvaluation.EditFunction.PerformanceLevel", distinct from the
                /// PerformanceLevel struct's InnerPath "SafetyEvaluation.PerformanceLevel". The
                /// same holds for SafetyIntegrityLevel on the next line.
                /// </summary>
                public const string PerformanceLevel = InnerPath + "." + nameof(PerformanceLevel);
                public const string SafetyIntegrityLevel = InnerPath + "." + nameof(SafetyIntegrityLevel);

                public struct SafetyLayout
                {
                    public const string Self = nameof(SafetyLayout);
                    /// <summary>
                    /// This must be qualified as EditFunction.InnerPath, because a bare InnerPath
                    /// here would refer to this constant itself. The compiler rejects that as a
                    /// circular definition. The value is
                    /// "SafetyEvaluation.EditFunction.SafetyLayout".
                    /// </summary>
                    public const string InnerPath = EditFunction.InnerPath + "." + Self;
                    /// <summary>
                    /// All, Detection, Evaluation and Reaction sit one level deeper than the
                    /// EditFunction leaves, e.g.
                    /// "SafetyEvaluation.EditFunction.SafetyLayout.Detection".
                    /// </summary>
                    public const string All = InnerPath + "." + nameof(All);
                    public const string Detection = InnerPath + "." + nameof(Detection);
                    public const string Evaluation = InnerPath + "." + nameof(Evaluation);
                    public const string Reaction = InnerPath + "." + nameof(Reaction);
                }
            }

            public struct EditGroup
            {
                public const string Self = nameof(EditGroup);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.EditGroup"; most leaves below append their own
                /// constant name to it.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Connection = InnerPath + "." + nameof(Connection);
                public const string DescriptionText = InnerPath + "." + nameof(DescriptionText);
                public const string EditSafetyValues = InnerPath + "." + nameof(EditSafetyValues);
                public const string EditSpecialValue = InnerPath + "." + nameof(EditSpecialValue);
                public const string GroupName = InnerPath + "." + nameof(GroupName);
                public const string MlfbText = InnerPath + "." + nameof(MlfbText);
                public const string HierarchyText = InnerPath + "." + nameof(HierarchyText);
                /// <summary>
                /// This and the next three keys use literal middle segments instead of the constant
                /// names. NoHierarchySelection is therefore
                /// "SafetyEvaluation.EditGroup.Hierarchy.NoSelection", and searching stored texts
                /// for the constant name will not find these keys.
                /// </summary>
                public const string NoHierarchySelection = InnerPath + ".Hierarchy.NoSelection";
                public const string NoMlfbSelection = InnerPath + ".Mlfb.NoSelection";
                public const string NoProductGroupSelection = InnerPath + ".ProductGroup.NoSelection";
                public const string NoProductNameSelection = InnerPath + ".ProductName.NoSelection";
                public const string ProductGroupText = InnerPath + "." + nameof(ProductGroupText);
                public const string ProductNameText = InnerPath + "." + nameof(ProductNameText);
                public const string RemoveDevice = InnerPath + "." + nameof(RemoveDevice);
                public const string RemoveText = InnerPath + "." + nameof(RemoveText);
                /// <summary>
                /// Resolves to "SafetyEvaluation.EditGroup.SpecificSafetyClaimValues.Sil". nameof
                /// contributes only "Sil", and the literal middle segment differs from the nested
                /// struct's path, so this key is distinct from SpecificSafetyValues.Sil
                /// ("SafetyEvaluation.EditGroup.SpecificSafetyValues.Sil").
                /// </summary>
                public const string SpecificSafetyClaimValuesSil = InnerPath + ".SpecificSafetyClaimValues." + nameof(SpecificSafetyValues.Sil);

                public struct SpecificSafetyValues
                {
                    public const string Self = nameof(SpecificSafetyValues);
                    /// <summary>
                    /// Chains from EditGroup.InnerPath, giving the prefix
                    /// "SafetyEvaluation.EditGroup.SpecificSafetyValues" for the six leaves below.
                    /// </summary>
                    public const string InnerPath = EditGroup.InnerPath + "." + Self;
                    public const string Pfh = InnerPath + "." + nameof(Pfh);
                    public const string Pl = InnerPath + "." + nameof(Pl);
                    public const string Sil = InnerPath + "." + nameof(Sil);
                    public const string TmT1 = InnerPath + "." + nameof(TmT1);
                    /// <summary>
                    /// TmT1Format is its own leaf beside TmT1,
                    /// "SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1Format", not a sub-key
                    /// of it.
                    /// </summary>
                    public const string TmT1Format = InnerPath + "." + nameof(TmT1Format);
                    public const string TmT10d = InnerPath + "." + nameof(TmT10d);
                }
            }

            public struct EditProject
            {
                public const string Self = nameof(EditProject);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.EditProject". Its NewSafetyArea leaf is a
                /// different key from the NewSafetyArea struct's path
                /// "SafetyEvaluation.NewSafetyArea".
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string CreateReport = InnerPath + "." + nameof(CreateReport);
                public const string NewSafetyArea = InnerPath + "." + nameof(NewSafetyArea);

                public struct SafetyStandard
                {
                    public const string Self = nameof(SafetyStandard);
                    /// <summary>
                    /// Uses nameof(SafetyStandard) instead of Self; both give "SafetyStandard", so
                    /// the path is "SafetyEvaluation.EditProject.SafetyStandard" either way.
                    /// </summary>
                    public const string InnerPath = EditProject.InnerPath + "." + nameof(SafetyStandard);
                    /// <summary>
                    /// Two leaves hang off this path, e.g.
                    /// "SafetyEvaluation.EditProject.SafetyStandard.Iec62061".
                    /// </summary>
                    public const string Iec62061 = InnerPath + "." + nameof(Iec62061);
                    public const string Iso138491 = InnerPath + "." + nameof(Iso138491);
                }
            }

            public struct EditTwoChannel
            {
                public const string Self = nameof(EditTwoChannel);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.EditTwoChannel". The keys below are flat under
                /// it, except the two SpecificSafetyValues sub-keys.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string ArchitecturalConstraints = InnerPath + "." + nameof(ArchitecturalConstraints);
                public const string ArchitectureCategory = InnerPath + "." + nameof(ArchitectureCategory);
                public const string CcfFactor = InnerPath + "." + nameof(CcfFactor);
                public const string CcfPoints = InnerPath + "." + nameof(CcfPoints);
                public const string DcChannel1 = InnerPath + "." + nameof(DcChannel1);
                public const string DcChannel2 = InnerPath + "." + nameof(DcChannel2);
                public const string DcCircuit = InnerPath + "." + nameof(DcCircuit);
                public const string DescriptionText = InnerPath + "." + nameof(DescriptionText);
                public const string LambdaD1 = InnerPath + "." + nameof(LambdaD1);
                public const string LambdaD2 = InnerPath + "." + nameof(LambdaD2);
                public const string MaxChannel1 = InnerPath + "." + nameof(MaxChannel1);
                public const string MaxChannel2 = InnerPath + "." + nameof(MaxChannel2);
                public const string MaxT1Channel1 = InnerPath + "." + nameof(MaxT1Channel1);
                public const string MaxT1Channel2 = InnerPath + "." + nameof(MaxT1Channel2);
                public const string MttfdChannel1 = InnerPath + "." + nameof(MttfdChannel1);
                public const string MttfdChannel2 = InnerPath + "." + nameof(MttfdChannel2);
                public const string MttfdCircuit = InnerPath + "." + nameof(MttfdCircuit);
                /// <summary>
                /// This key is also the prefix of the Pl and Sil keys below, e.g.
                /// "SafetyEvaluation.EditTwoChannel.SpecificSafetyValues.Pl". Their ".Pl" and
                /// ".Sil" suffixes are literals, whereas EditGroup.SpecificSafetyValues builds its
                /// equivalents with nameof.
                /// </summary>
                public const string SpecificSafetyValues = InnerPath + "." + nameof(SpecificSafetyValues);
                public const string SpecificSafetyValuesPl = InnerPath + "." + nameof(SpecificSafetyValues) + ".Pl";
                public const string SpecificSafetyValuesSil = InnerPath + "." + nameof(SpecificSafetyValues) + ".Sil";
                public const string TestIntervalT2Channel1 = InnerPath + "." + nameof(TestIntervalT2Channel1);
                public const string TestIntervalT2Channel2 = InnerPath + "." + nameof(TestIntervalT2Channel2);
            }

            /// <summary>
            /// Besides its path constants, this struct carries only a Title key, as does the next
            /// one.
            /// </summary>
            public struct EstimateCCFFactorsDialog
            {
                public const string Self = nameof(EstimateCCFFactorsDialog);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Title = InnerPath + "." + nameof(Title);
            }

            public struct EstimateCCFPointsDialog
            {
                public const string Self = nameof(EstimateCCFPointsDialog);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Title = InnerPath + "." + nameof(Title);
            }

            public struct EstimateDcDialog
            {
                public const string Self = nameof(EstimateDcDialog);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.EstimateDcDialog", the prefix of all headers,
                /// notes, options and tooltips below.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string DcHeader = InnerPath + "." + nameof(DcHeader);
                public const string DcValidDescription = InnerPath + "." + nameof(DcValidDescription);
                /// <summary>
                /// Note keys get an extra literal ".Text" segment, so Note1 is
                /// "SafetyEvaluation.EstimateDcDialog.Note1.Text" rather than ending at the
                /// constant name.
                /// </summary>
                public const string Note1 = InnerPath + "." + nameof(Note1) + ".Text";
                public const string Note2 = InnerPath + "." + nameof(Note2) + ".Text";
                public const string Note3 = InnerPath + "." + nameof(Note3) + ".Text";
                /// <summary>
                /// Options run from Option1 to Option17, each giving a key such as
                /// "SafetyEvaluation.EstimateDcDialog.Option1".
                /// </summary>
                public const string Option1 = InnerPath + "." + nameof(Option1);
                public const string Option2 = InnerPath + "." + nameof(Option2);
                public const string Option3 = InnerPath + "." + nameof(Option3);
                /// <summary>
                /// Tooltip keys append ".Tooltip", with a lower-case t, to the option's key. Only
                /// options 3, 6, 8, 10, 11, 15 and 16 have one.
                /// </summary>
                public const string Option3ToolTip = InnerPath + "." + nameof(Option3) + ".Tooltip";
                public const string Option4 = InnerPath + "." + nameof(Option4);
                public const string Option5 = InnerPath + "." + nameof(Option5);
                public const string Option6 = InnerPath + "." + nameof(Option6);
                public const string Option6ToolTip = InnerPath + "." + nameof(Option6) + ".Tooltip";
                public const string Option7 = InnerPath + "." + nameof(Option7);
                public const string Option8 = InnerPath + "." + nameof(Option8);
                public const string Option8ToolTip = InnerPath + "." + nameof(Option8) + ".Tooltip";
                public const string Option9 = InnerPath + "." + nameof(Option9);
                public const string Option10 = InnerPath + "." + nameof(Option10);
                public const string Option10ToolTip = InnerPath + "." + nameof(Option10) + ".Tooltip";
                public const string Option11 = InnerPath + "." + nameof(Option11);
                public const string Option11ToolTip = InnerPath + "." + nameof(Option11) + ".Tooltip";
                public const string Option12 = InnerPath + "." + nameof(Option12);
                public const string Option13 = InnerPath + "." + nameof(Option13);
                public const string Option14 = InnerPath + "." + nameof(Option14);
                public const string Option15 = InnerPath + "." + nameof(Option15);
                public const string Option15ToolTip = InnerPath + "." + nameof(Option15) + ".Tooltip";
                public const string Option16 = InnerPath + "." + nameof(Option16);
                public const string Option16ToolTip = InnerPath + "." + nameof(Option16) + ".Tooltip";
                public const string Option17 = InnerPath + "." + nameof(Option17);
                /// <summary>
                /// The last segment is the literal "Titel", not nameof(Title). The key is therefore
                /// "SafetyEvaluation.EstimateDcDialog.Titel", while every other Title constant in
                /// this file ends in "Title".
                /// </summary>
                public const string Title = InnerPath + ".Titel";
            }
 
            public struct EvaluateLikelihoodOfAvoidance
            {
                public const string Self = nameof(EvaluateLikelihoodOfAvoidance);
                /// <summary>
                /// Five factor keys and a Title key all sit directly under
                /// "SafetyEvaluation.EvaluateLikelihoodOfAvoidance".
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string OperatorExperience = InnerPath + "." + nameof(OperatorExperience);
                public const string SpeedOfDangerousEvent = InnerPath + "." + nameof(SpeedOfDangerousEvent);
                public const string AvailabilityOfEscapeRoute = InnerPath + "." + nameof(AvailabilityOfEscapeRoute);
                public const string PerceptibilityOfDanger = InnerPath + "." + nameof(PerceptibilityOfDanger);
                public const string ComplexityOfOperation = InnerPath + "." + nameof(ComplexityOfOperation);
                public const string Title = InnerPath + "." + nameof(Title);
            }
            public struct EvaluatePerformanceLevel
            {
                public const string Self = nameof(EvaluatePerformanceLevel);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.EvaluatePerformanceLevel"; its leaves are flat
                /// under it.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Avoidance = InnerPath + "." + nameof(Avoidance);
                public const string Frequency = InnerPath + "." + nameof(Frequency);
                public const string LowProbabilityOfOccurence = InnerPath + "." + nameof(LowProbabilityOfOccurence);
                public const string RequiredLevel = InnerPath + "." + nameof(RequiredLevel);
                public const string Severity = InnerPath + "." + nameof(Severity);
                public const string Title = InnerPath + "." + nameof(Title);
            }

            /// <summary>
            /// Shares the member names Avoidance, Frequency, RequiredLevel, Severity and Title with
            /// EvaluatePerformanceLevel. Each key is still distinct because the prefix differs,
            /// e.g. "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Severity".
            /// </summary>
            public struct EvaluateSafetyIntegrityLevel
            {
                public const string Self = nameof(EvaluateSafetyIntegrityLevel);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Avoidance = InnerPath + "." + nameof(Avoidance);
                public const string DurationOfStay = InnerPath + "." + nameof(DurationOfStay);
                public const string Frequency = InnerPath + "." + nameof(Frequency);
                public const string Occurence = InnerPath + "." + nameof(Occurence);
                public const string Points = InnerPath + "." + nameof(Points);
                public const string RequiredLevel = InnerPath + "." + nameof(RequiredLevel);
                public const string Severity = InnerPath + "." + nameof(Severity);
                public const string Title = InnerPath + "." + nameof(Title);
            }

            public struct Navigation
            {
                public const string Self = nameof(Navigation);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.Navigation".
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Delete = InnerPath + "." + nameof(Delete);
                public const string Duplicate = InnerPath + "." + nameof(Duplicate);
                public const string Folder = InnerPath + "." + nameof(Folder);
                public const string NewArea = InnerPath + "." + nameof(NewArea);
                /// <summary>
                /// Gives "SafetyEvaluation.Navigation.NewFunction". The NewFunction struct below
                /// has the path "SafetyEvaluation.NewFunction", so the two keys never coincide.
                /// </summary>
                public const string NewFunction = InnerPath + "." + nameof(NewFunction);
                public const string Root = InnerPath + "." + nameof(Root);
            }

            public struct NewFunction
            {
                public const string Self = nameof(NewFunction);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.NewFunction". Several leaves repeat names used
                /// under EditFunction but resolve to different strings because of this prefix.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Area = InnerPath + "." + nameof(Area);
                public const string DefaultFunctionName = InnerPath + "." + nameof(DefaultFunctionName);
                public const string Description = InnerPath + "." + nameof(Description);
                public const string Detection = InnerPath + "." + nameof(Detection);
                public const string Evaluate = InnerPath + "." + nameof(Evaluate);
                public const string Evaluation = InnerPath + "." + nameof(Evaluation);
                public const string FunctionName = InnerPath + "." + nameof(FunctionName);
                public const string Layout = InnerPath + "." + nameof(Layout);
                public const string PerformanceLevel = InnerPath + "." + nameof(PerformanceLevel);
                public const string Reaction = InnerPath + "." + nameof(Reaction);
                public const string SafetyIntegrityLevel = InnerPath + "." + nameof(SafetyIntegrityLevel);
            }

            public struct NewProject
            {
                public const string Self = nameof(NewProject);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Create = InnerPath + "." + nameof(Create);
            }

            public struct NewSafetyArea
            {
                public const string Self = nameof(NewSafetyArea);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                /// <summary>
                /// Gives "SafetyEvaluation.NewSafetyArea.DefaultName".
                /// </summary>
                public const string DefaultName = InnerPath + "." + nameof(DefaultName);
            }

            public struct OtherDevice
            {
                public const string Self = nameof(OtherDevice);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string EditSafetyValues = InnerPath + "." + nameof(EditSafetyValues);

                public struct AddSafetyValues
                {
                    public const string Self = nameof(AddSafetyValues);
                    /// <summary>
                    /// Chains from OtherDevice.InnerPath, so Accept becomes
                    /// "SafetyEvaluation.OtherDevice.AddSafetyValues.Accept".
                    /// </summary>
                    public const string InnerPath = OtherDevice.InnerPath + "." + Self;
                    public const string Accept = InnerPath + "." + nameof(Accept);
                }
            }

            public struct PerformanceLevel
            {
                public const string Self = nameof(PerformanceLevel);
                /// <summary>
                /// The five leaves PlA to PlE sit under "SafetyEvaluation.PerformanceLevel".
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string PlA = InnerPath + "." + nameof(PlA);
                public const string PlB = InnerPath + "." + nameof(PlB);
                public const string PlC = InnerPath + "." + nameof(PlC);
                public const string PlD = InnerPath + "." + nameof(PlD);
                public const string PlE = InnerPath + "." + nameof(PlE);
            }

            public struct RelatedDevices
            {
                public const string Self = nameof(RelatedDevices);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.RelatedDevices", with a tooltip key and a Title
                /// key beneath it.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string DevicesInfoToolTip = InnerPath + "." + nameof(DevicesInfoToolTip);
                public const string Title = InnerPath + "." + nameof(Title);
            }

            /// <summary>
            /// Report and Details hold only path constants. All report leaves live in Component and
            /// its nested structs, e.g. "SafetyEvaluation.Report.Details.Component.Mttfd".
            /// </summary>
            public struct Report
            {
                public const string Self = nameof(Report);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;

                public struct Details
                {
                    public const string Self = nameof(Details);
                    public const string InnerPath = Report.InnerPath + "." + Self;

                    public struct Component
                    {
                        public const string Self = nameof(Component);
                        /// <summary>
                        /// Chains through Details.InnerPath to
                        /// "SafetyEvaluation.Report.Details.Component".
                        /// </summary>
                        public const string InnerPath = Details.InnerPath + "." + Self;
                        public const string ArchitecturalConstraints = InnerPath + "." + nameof(ArchitecturalConstraints);
                        public const string Architecture = InnerPath + "." + nameof(Architecture);
                        public const string B10 = InnerPath + "." + nameof(B10);
                        public const string B10D = InnerPath + "." + nameof(B10D);
                        public const string CalculationFaultRate = InnerPath + "." + nameof(CalculationFaultRate);
                        public const string Category = InnerPath + "." + nameof(Category);
                        public const string CcfFactor = InnerPath + "." + nameof(CcfFactor);
                        /// <summary>
                        /// The two ...OptionYes keys are separate leaves beside CcfFactor and
                        /// CcfPoints, not sub-keys of them.
                        /// </summary>
                        public const string CcfFactorOptionYes = InnerPath + "." + nameof(CcfFactorOptionYes);
                        public const string CcfPoints = InnerPath + "." + nameof(CcfPoints);
                        public const string CcfPointsOptionYes = InnerPath + "." + nameof(CcfPointsOptionYes);
                        public const string ComponentInfosTitle = InnerPath + "." + nameof(ComponentInfosTitle);
                        public const string Dc = InnerPath + "." + nameof(Dc);
                        public const string Description = InnerPath + "." + nameof(Description);
                        public const string LambdaD = InnerPath + "." + nameof(LambdaD);
                        public const string MaxServiceLifeTimeT1 = InnerPath + "." + nameof(MaxServiceLifeTimeT1);
                        public const string WearServiceLifeTimeT10d = InnerPath + "." + nameof(WearServiceLifeTimeT10d);
                        public const string Mlfb = InnerPath + "." + nameof(Mlfb);
                        public const string Mtbf = InnerPath + "." + nameof(Mtbf);
                        public const string Mttf = InnerPath + "." + nameof(Mttf);
                        public const string Mttfd = InnerPath + "." + nameof(Mttfd);
                        public const string MttfdTestingChannel = InnerPath + "." + nameof(MttfdTestingChannel);
                        public const string Pfh = InnerPath + "." + nameof(Pfh);
                        public const string Pl = InnerPath + "." + nameof(Pl);
                        public const string ProductGroup = InnerPath + "." + nameof(ProductGroup);
                        public const string ProductName = InnerPath + "." + nameof(ProductName);
                        public const string RatioOfDangerousFailures = InnerPath + "." + nameof(RatioOfDangerousFailures);
                        public const string ReplaceComponentsT1 = InnerPath + "." + nameof(ReplaceComponentsT1);
                        public const string ReplaceComponentsT10d = InnerPath + "." + nameof(ReplaceComponentsT10d);
                        public const string Result = InnerPath + "." + nameof(Result);
                        public const string SafeStateViaTestingChannel = InnerPath + "." + nameof(SafeStateViaTestingChannel);
                        public const string SafetyInfosTitle = InnerPath + "." + nameof(SafetyInfosTitle);
                        public const string Sil = InnerPath + "." + nameof(Sil);
                        public const string MaxSil = InnerPath + "." + nameof(MaxSil);
                        public const string TestIntervallT2 = InnerPath + "." + nameof(TestIntervallT2);

                        public struct Channel
                        {
                            public const string Self = nameof(Channel);
                            /// <summary>
                            /// Channel, Manufacturer and WellTriedComponents each add one more
                            /// level, e.g.
                            /// "SafetyEvaluation.Report.Details.Component.Channel.Channel1".
                            /// </summary>
                            public const string InnerPath = Component.InnerPath + "." + Self;
                            public const string Channel1 = InnerPath + "." + nameof(Channel1);
                            public const string Channel2 = InnerPath + "." + nameof(Channel2);
                        }

                        public struct Manufacturer
                        {
                            public const string Self = nameof(Manufacturer);
                            public const string InnerPath = Component.InnerPath + "." + Self;
                            public const string Unknown = InnerPath + "." + nameof(Unknown);
                        }

                        public struct WellTriedComponents
                        {
                            public const string Self = nameof(WellTriedComponents);
                            public const string InnerPath = Component.InnerPath + "." + Self;
                            /// <summary>
                            /// nameof(Yes) here binds to this struct's own constant and yields
                            /// "Yes". The key is therefore
                            /// "SafetyEvaluation.Report.Details.Component.WellTriedComponents.Yes",
                            /// separate from the top-level TextIds.Yes, which is the bare "Yes".
                            /// </summary>
                            public const string Yes = InnerPath + "." + nameof(Yes);
                            public const string No = InnerPath + "." + nameof(No);
                        }
                    }
                }
            }

            public struct SafetyIntegrityLevel
            {
                public const string Self = nameof(SafetyIntegrityLevel);
                /// <summary>
                /// The three leaves Sil1 to Sil3 sit under "SafetyEvaluation.SafetyIntegrityLevel".
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Sil1 = InnerPath + "." + nameof(Sil1);
                public const string Sil2 = InnerPath + "." + nameof(Sil2);
                public const string Sil3 = InnerPath + "." + nameof(Sil3);
            }

            public struct SafetyValues
            {
                public const string Self = nameof(SafetyValues);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.SafetyValues", the prefix of the largest flat
                /// group of keys in the file.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string AddDialogTitle = InnerPath + "." + nameof(AddDialogTitle);
                public const string ArchitecturalConstraint = InnerPath + "." + nameof(ArchitecturalConstraint);
                public const string ArchitectureCategory = InnerPath + "." + nameof(ArchitectureCategory);
                public const string ArchitectureIec = InnerPath + "." + nameof(ArchitectureIec);
                public const string ArchitectureIso = InnerPath + "." + nameof(ArchitectureIso);
                public const string B10 = InnerPath + "." + nameof(B10);
                public const string B10D = InnerPath + "." + nameof(B10D);
                public const string CalculationFaultRate = InnerPath + "." + nameof(CalculationFaultRate);
                public const string CcfFactor = InnerPath + "." + nameof(CcfFactor);
                public const string CcfPoint = InnerPath + "." + nameof(CcfPoint);
                /// <summary>
                /// DC comes from nameof and keeps its upper case. Dc1 and Dc2 use literal segments,
                /// so their keys end in "DC1" and "DC2" even though the constants are named Dc1 and
                /// Dc2.
                /// </summary>
                public const string DC = InnerPath + "." + nameof(DC);
                public const string Dc1 = InnerPath + ".DC1";
                public const string Dc2 = InnerPath + ".DC2";
                public const string Description = InnerPath + "." + nameof(Description);
                public const string EditDialogTitle = InnerPath + "." + nameof(EditDialogTitle);
                public const string EstimateCCF = InnerPath + "." + nameof(EstimateCCF);
                public const string LambdaD = InnerPath + "." + nameof(LambdaD);
                public const string LambdaD1 = InnerPath + "." + nameof(LambdaD1);
                public const string LambdaD2 = InnerPath + "." + nameof(LambdaD2);
                public const string MaxServiceLifetime = InnerPath + "." + nameof(MaxServiceLifetime);
                public const string MaxServiceLifetimeChannel1 = InnerPath + "." + nameof(MaxServiceLifetimeChannel1);
                public const string MaxServiceLifetimeChannel2 = InnerPath + "." + nameof(MaxServiceLifetimeChannel2);
                public const string Mtbf = InnerPath + "." + nameof(Mtbf);
                public const string Mttf = InnerPath + "." + nameof(Mttf);
                public const string Mttfd = InnerPath + "." + nameof(Mttfd);
                public const string Mttfd1 = InnerPath + "." + nameof(Mttfd1);
                public const string Mttfd2 = InnerPath + "." + nameof(Mttfd2);
                public const string NumberOfOperations = InnerPath + "." + nameof(NumberOfOperations);
                public const string NumberOfOperationsChannel1 = InnerPath + "." + nameof(NumberOfOperationsChannel1);
                public const string NumberOfOperationsChannel2 = InnerPath + "." + nameof(NumberOfOperationsChannel2);
                public const string OrderNumber = InnerPath + "." + nameof(OrderNumber);
                public const string Manufacturer = InnerPath + "." + nameof(Manufacturer);
                public const string Pfh = InnerPath + "." + nameof(Pfh);
                public const string Pl = InnerPath + "." + nameof(Pl);
                public const string RatioOfDangerousFailures = InnerPath + "." + nameof(RatioOfDangerousFailures);
                public const string SafeStateViaTestingChannel = InnerPath + "." + nameof(SafeStateViaTestingChannel);
                public const string SafetyNorm = InnerPath + "." + nameof(SafetyNorm);
                public const string Sil = InnerPath + "." + nameof(Sil);
                public const string MaxSil = InnerPath + "." + nameof(MaxSil);
                public const string Subsystem = InnerPath + "." + nameof(Subsystem);
                public const string TestingChannelMttfd = InnerPath + "." + nameof(TestingChannelMttfd);
                /// <summary>
                /// Inside this struct, the simple name TimeSpan refers to this constant rather than
                /// System.TimeSpan. nameof therefore yields "TimeSpan" and the key is
                /// "SafetyEvaluation.SafetyValues.TimeSpan".
                /// </summary>
                public const string TimeSpan = InnerPath + "." + nameof(TimeSpan);
                public const string WearRelatedServiceLife = InnerPath + "." + nameof(WearRelatedServiceLife);

                public struct Descriptions
                {
                    /// <summary>
                    /// nameof(Description) binds to SafetyValues.Description, so Self is the
                    /// singular "Description". InnerPath then equals the value of
                    /// SafetyValues.Description, "SafetyEvaluation.SafetyValues.Description",
                    /// making that string both a key and a prefix.
                    /// </summary>
                    public const string Self = nameof(Description);
                    public const string InnerPath = SafetyValues.InnerPath + "." + Self;
                    /// <summary>
                    /// nameof(Pfh) binds to SafetyValues.Pfh and yields "Pfh". The constant named
                    /// Pfhd therefore has the key "SafetyEvaluation.SafetyValues.Description.Pfh".
                    /// </summary>
                    public const string Pfhd = InnerPath + "." + nameof(Pfh);
                }
                public struct WellTriedComponents
                {
                    public const string Self = nameof(WellTriedComponents);
                    /// <summary>
                    /// This struct shares its name with the one under Report.Details.Component but
                    /// has a different path, "SafetyEvaluation.SafetyValues.WellTriedComponents".
                    /// Its Content and Header keys cannot clash with that struct's Yes and No.
                    /// </summary>
                    public const string InnerPath = SafetyValues.InnerPath + "." + Self;
                    public const string Content = InnerPath + "." + nameof(Content);
                    public const string Header = InnerPath + "." + nameof(Header);
                }
            }

            public struct Safexpert
            {
                public const string Self = nameof(Safexpert);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.Safexpert", the prefix of the file filter and the
                /// import and export error keys.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string SafexpertExchangeFileFilter = InnerPath + "." + nameof(SafexpertExchangeFileFilter);
                public const string ImportErrorTitle = InnerPath + "." + nameof(ImportErrorTitle);
                public const string ImportErrorMessage = InnerPath + "." + nameof(ImportErrorMessage);
                public const string ExportErrorTitle = InnerPath + "." + nameof(ExportErrorTitle);
                public const string ExportErrorMessage = InnerPath + "." + nameof(ExportErrorMessage);
                /// <summary>
                /// Unlike the other keys in this struct, this one ignores InnerPath and is the
                /// fixed literal "FileChooser.AllFiles".
                /// </summary>
                public const string AllFilesFilter = "FileChooser.AllFiles";
            }

            public struct Start
            {
                public const string Self = nameof(Start);
                /// <summary>
                /// Evaluates to "SafetyEvaluation.Start"; its four leaves sit directly under it.
                /// </summary>
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                public const string Information = InnerPath + "." + nameof(Information);
                public const string Title = InnerPath + "." + nameof(Title);
                public const string ImportSafexpert = InnerPath + "." + nameof(ImportSafexpert);
                public const string ExportSafexpert = InnerPath + "." + nameof(ExportSafexpert);
            }

            public struct Variants
            {
                public const string Self = nameof(Variants);
                public const string InnerPath = nameof(SafetyEvaluation) + "." + Self;
                /// <summary>
                /// The only leaf of Variants, "SafetyEvaluation.Variants.Title".
                /// </summary>
                public const string Title = InnerPath + "." + nameof(Title);
            }
        }
    }
}
