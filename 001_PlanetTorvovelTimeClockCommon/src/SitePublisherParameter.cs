/*
 * Holds one named string setting for a site publisher, as a name/value pair keyed by
 * SitePublisherId. It does not derive from Record, so it declares its own PropertyChanged event
 * and a SqlParameters method that is not an override. That method sends just the three fields as
 * inputs. Setters store and notify only on change.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SitePublisherParameter : INotifyPropertyChanged 
    {
        private int _sitePublisherId;
        [DataMember]
        public int SitePublisherId
        {
            get { return _sitePublisherId; }
            set
            {
                // SitePublisherId is a plain int, so an unset one reads 0.
                if (!SitePublisherId.Equals(value))
                {
                    _sitePublisherId = value;
                    RaisePropertyChanged("SitePublisherId");
                }
            }
        }


        private string _parameterName;
        [DataMember]
        public string ParameterName
        {
            get { return _parameterName; }
            set
            {
                if (!Object.ReferenceEquals(ParameterName, value))
                {
                    _parameterName = value;
                    RaisePropertyChanged("ParameterName");
                }
            }
        }

        private string _parameterValue;
        [DataMember]
        public string ParameterValue
        {
            get { return _parameterValue; }
            set
            {
                // The value is stored as a raw string with no conversion or validation, and null
                // is accepted.
                if (!Object.ReferenceEquals(ParameterValue, value))
                {
                    _parameterValue = value;
                    RaisePropertyChanged("ParameterValue");
                }
            }
        }

        public SqlParameter[] SqlParameters()
        {
            // Unlike the Record subclasses, no input/output parameter appears here: all three
            // values, including the id, go in as inputs.
            return new SqlParameter[] {
                Utilities.MakeInputParameter("SitePublisherId", SitePublisherId),
                Utilities.MakeInputParameter("ParameterName", ParameterName),
                Utilities.MakeInputParameter("ParameterValue", ParameterValue)
            };
        }

        public static class ColumnNames
        {
            public const string SitePublisherId = "SitePublisherId";
            public const string ParameterName = "ParameterName";
            public const string ParameterValue = "ParameterValue";
        }
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter calls this after writing its field, and subclasses can override it to change
        /// how notifications are raised.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
