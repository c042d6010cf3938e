/*
 * Holds a publisher record, with an ID, a name, an assembly name and two dates, as a serializable
 * object that notifies listeners when a property changes. Each setter skips unchanged values and
 * otherwise calls RaisePropertyChanged. SqlParameters turns the current ID, name and assembly name
 * into parameters named from ColumnNames for an insert or update command.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Publisher : INotifyPropertyChanged
    {
        #region Fields

        private int _publisherId;
        private string _name;
        private string _assemblyName;
        /// <summary>
        /// DateTime is non-nullable here, so an unset date holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime _dateInstalled;
        private DateTime _dateUpdated;
        #endregion

        #region Properties

        [DataMember]
        public int PublisherId
        {
            get { return _publisherId; }
            set
            {
                if (PublisherId.Equals(value)) return;

                _publisherId = value;
                RaisePropertyChanged("PublisherId");
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // The comparison is by reference, so an equal string held in a different instance
                // still raises PropertyChanged.
                if (ReferenceEquals(Name, value)) return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        [DataMember]
        public string AssemblyName
        {
            get { return _assemblyName; }
            set
            {
                if (ReferenceEquals(AssemblyName, value)) return;

                _assemblyName = value;
                RaisePropertyChanged("AssemblyName");
            }
        }

        [DataMember]
        public DateTime DateInstalled
        {
            get { return _dateInstalled; }
            set
            {
                if (DateInstalled.Equals(value)) return;

                _dateInstalled = value;
                RaisePropertyChanged("DateInstalled");
            }
        }

        [DataMember]
        public DateTime DateUpdated
        {
            get { return _dateUpdated; }
            set
            {
                if (DateUpdated.Equals(value)) return;

                _dateUpdated = value;
                RaisePropertyChanged("DateUpdated");
            }
        }
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the event is null and the call does nothing.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Column names

        /// <summary>
        /// Constants that match database table columns.
        /// </summary>
        public static class ColumnNames
        {
            public const string PublisherId = "PublisherId";
            public const string Name = "Name";
            public const string AssemblyName = "AssemblyName";
            public const string DateInstalled = "DateInstalled";
            public const string DateUpdated = "DateUpdated";
        }
        #endregion

        #region Methods

        /// <summary>
        /// Generates SqlParameters required for updating or inserting publisher to database.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            // PublisherId is an input-output parameter, so a command can write a value back into
            // the parameter; this method does not copy that value into PublisherId. DateInstalled
            // and DateUpdated have column names but no parameter here, so their values are not
            // sent.
            return new []
            {
                Utilities.MakeInputOutputParameter(ColumnNames.PublisherId, PublisherId),
                Utilities.MakeInputParameter(ColumnNames.Name, Name),
                Utilities.MakeInputParameter(ColumnNames.AssemblyName, AssemblyName)
            };
        }

        #endregion
    }
}
