/*
 * Describes an award pay level row whose id is kept in the base Record's RecordId, with pay level
 * and award ids and a pay level name held in fields that raise property-change events.
 * SqlParameters sends the id as an input-output parameter and PayLevelId and AwardId as inputs.
 * PayLevelName is carried on the object and listed in ColumnNames, but it is not among the
 * parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
		[DataContractAttribute()]
		public class AwardPayLevel :Record
		{

			#region Properties

			[DataMemberAttribute()]
			public int AwardPayLevelId
			{
				get { return Utilities.ToInt(this.RecordId); }
				set 
				{ 
					this.RecordId = value;
					this.RaisePropertyChanged("AwardPayLevelId");
				}
			}
			private int _payLevelId;
			[DataMemberAttribute()]
			public int PayLevelId
			{
				get { return _payLevelId; }
				set 
				{ 
					if(!PayLevelId.Equals(value))
					{ 
					_payLevelId = value;
					this.RaisePropertyChanged("PayLevelId");
				}
			}
			}
			private int _awardId;
			[DataMemberAttribute()]
			public int AwardId
			{
				get { return _awardId; }
				set 
				{ 
					if(!AwardId.Equals(value))
					{ 
					_awardId = value;
					this.RaisePropertyChanged("AwardId");
				}
			}
			}
            private string _payLevelName;
			[DataMemberAttribute()]
            public string PayLevelName
			{
                get { return _payLevelName; }
				set 
				{
                    // The check compares references, so a different string instance with identical
                    // text still counts as a change and raises the event.
                    if (!object.ReferenceEquals(PayLevelName, value))
					{
                        _payLevelName = value;
						this.RaisePropertyChanged("PayLevelName");
				}
			}
		}

			#endregion
			public static class ColumnNames {
				public const string AwardPayLevelId = "AwardPayLevelId";
				public const string PayLevelId = "PayLevelId";
				public const string AwardId = "AwardId";
                public const string PayLevelName = "PayLevelName";
			}

			/// <summary>
			/// Returns three parameters, read through the public getters rather than the fields.
			/// </summary>
			public override SqlParameter[] SqlParameters()
			{
				return new SqlParameter[]{
			Utilities.MakeInputOutputParameter("AwardPayLevelId", this.NullableRecordId)
			,Utilities.MakeInputParameter("PayLevelId", this.PayLevelId)
			,Utilities.MakeInputParameter("AwardId", this.AwardId)
			};

			}
		}
}
