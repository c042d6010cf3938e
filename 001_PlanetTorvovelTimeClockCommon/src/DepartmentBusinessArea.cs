/*
 * A named department business area record whose id is kept in the Record base's RecordId.
 * SqlParameters sends that id through the input-output helper and sends the name as a plain input.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DepartmentBusinessArea : Record
    {
        public static class ColumnNames
        {
            public const string DepartmentBusinessAreaId = "DepartmentBusinessAreaID";
            public const string Name = "Name";
        }

        /// <summary>
        /// Gives names to the values 1 and 2; nothing in this class ties the enum to
        /// DepartmentBusinessAreaId.
        /// </summary>
        public enum DepartmentBusinessAreas : int
        {
            FB = 1,
            DistributionChannel = 2
        }

        [DataMember()]
        public int DepartmentBusinessAreaId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Always assigns RecordId and raises, with no check for an unchanged value.
                RecordId = value;
                RaisePropertyChanged("DepartmentBusinessAreaId");
            }
        }

        string _name;
        [DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // Compares by reference, so a different string instance with equal text still
                // assigns and raises Name.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                              Utilities.MakeInputOutputParameter("DepartmentBusinessAreaID", NullableRecordId),
                              Utilities.MakeInputParameter("Name", Name)
                       };
        }

        public DepartmentBusinessArea():base()
        {

        }
    }
}
