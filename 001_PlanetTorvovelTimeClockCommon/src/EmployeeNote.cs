/*
 * Maps one employee note onto SQL parameters, keeping its id in the inherited RecordId and
 * exposing it again as EmployeeNoteId.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A dated note kept on an employee, private to its writer when IsPrivate.
    /// </summary>
    [DataContract]
    public class EmployeeNote : Record
    {
        public static class ColumnNames
        {
            public const string EmployeeNoteId = "EmployeeNoteID";
            public const string EmployeeId = "EmployeeID";
            public const string Note = "Note";
            public const string DateOfNote = "DateOfNote";
            public const string IsPrivate = "IsPrivate";
        }

        /// <summary>
        /// The note id is the input-output parameter taken from NullableRecordId, so the command
        /// can set it; the other four are plain inputs.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.EmployeeNoteId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.EmployeeId, EmployeeId),
                           Utilities.MakeInputParameter(ColumnNames.Note, Note),
                           Utilities.MakeInputParameter(ColumnNames.DateOfNote, DateOfNote),
                           Utilities.MakeInputParameter(ColumnNames.IsPrivate, IsPrivate)
                       };
        }

        /// <summary>
        /// A view over RecordId rather than a field of its own. The getter converts RecordId with
        /// Utilities.ToInt, and the setter stores into RecordId and raises the change under this
        /// property's name, so both names always hold the same id.
        /// </summary>
        [DataMember]
        public int EmployeeNoteId
        {
            get { return Utilities.ToInt(RecordId); }
            set { RecordId = value; RaisePropertyChanged("EmployeeNoteId"); }
        }

        [DataMember] public int EmployeeId { get; set; }
        [DataMember] public string Note { get; set; }
        [DataMember] public DateTime DateOfNote { get; set; }
        [DataMember] public bool IsPrivate { get; set; }
    }
}
