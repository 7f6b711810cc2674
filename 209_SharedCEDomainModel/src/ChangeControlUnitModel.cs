        namespace Shared.CE.DomainModel;

        /// <summary>
        /// Identifies a control unit by Id and display Name for a change request.
        /// </summary>
        public class ChangeControlUnitModel
        {
            public int Id { get; init; }

            /// <summary>
            /// Gets and sets the Name of the ControlUnit.
            /// </summary>
            public string Name { get; init; } = null!;
        }
