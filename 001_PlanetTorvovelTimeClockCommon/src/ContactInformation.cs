/*
 * Maps one contact record onto SQL parameters. The ColumnNames constants name each parameter, and
 * SqlParameters pairs them with the properties, with the inherited record id first. The data
 * members themselves are plain auto-properties.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Postal address and phone numbers of an organisation or customer; RecordId is the
    /// ContactInformationID.
    /// </summary>
    [DataContract]
    public class ContactInformation : Record
    {
        /// <summary>
        /// These strings are used as the parameter names, so each must match the name the database
        /// command expects; changing one here changes what is sent.
        /// </summary>
        public static class ColumnNames
        {
            public const string ContactInformationId = "ContactInformationID";
            public const string Address = "Address";
            public const string City = "City";
            public const string State = "State";
            public const string Postcode = "Postcode";
            public const string CountryId = "CountryID";
            public const string PhoneNumber = "PhoneNumber";
            public const string FaxNumber = "FaxNumber";
        }

        /// <summary>
        /// The id goes as an input-output parameter built from NullableRecordId, so the command can
        /// write an id back. The seven other values go as plain inputs in a fixed order.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.ContactInformationId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.Address, Address),
                           Utilities.MakeInputParameter(ColumnNames.City, City),
                           Utilities.MakeInputParameter(ColumnNames.State, State),
                           Utilities.MakeInputParameter(ColumnNames.Postcode, Postcode),
                           Utilities.MakeInputParameter(ColumnNames.CountryId, CountryId),
                           Utilities.MakeInputParameter(ColumnNames.PhoneNumber, PhoneNumber),
                           Utilities.MakeInputParameter(ColumnNames.FaxNumber, FaxNumber)
                       };
        }

        [DataMember] public string Address { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string State { get; set; }
        [DataMember] public string Postcode { get; set; }
        /// <summary>
        /// Not nullable, so an unset country reaches MakeInputParameter as 0.
        /// </summary>
        [DataMember] public int CountryId { get; set; }
        [DataMember] public string PhoneNumber { get; set; }
        [DataMember] public string FaxNumber { get; set; }
    }
}
