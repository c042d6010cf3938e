/*
 * Holds a site's SMS settings: whether SMS is on, its list of SMSRule objects and the departments
 * used for rostering. Unlike the record types, it implements INotifyPropertyChanged itself, and
 * each setter raises the event only when the new value differs from the current one. It builds no
 * SQL parameters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SMSPolicy : INotifyPropertyChanged
    {
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get
            {
                return this._siteId;
            }
            set
            {
                // The value is compared through the getter, so assigning the current id is a no-op
                // and raises nothing.
                if (!int.Equals(this.SiteId, value))
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }
        private bool _sMSActivated;

         [DataMember]
        public bool SMSActivated
        {
            get
            {
                return this._sMSActivated;
            }
            set
            {
                if (!bool.Equals(this.SMSActivated, value))
                {
                    this._sMSActivated = value;
                    this.RaisePropertyChanged("SMSActivated");
                }
            }
        }

        private List<SMSRule> _sMSRules;
        [DataMember]
        public List<SMSRule> SMSRules
        {
            get
            {
                return this._sMSRules;
            }
            set
            {
                // Lists are compared by reference. Adding, removing or changing items in the
                // current list raises no event; only assigning a different list instance does.
                if (!List<SMSRule>.ReferenceEquals(this.SMSRules, value))
                {
                    this._sMSRules = value;
                    this.RaisePropertyChanged("SMSRules");
                }
            }
        }
        private List<Department> _rosteringDepartments;
        [DataMember]
        public List<Department> RosteringDepartments
        {
            get
            {
                return this._rosteringDepartments;
            }
            set
            {
                // Assigning null when the list is already null raises nothing. Any other switch of
                // instance raises the event.
                if (!List<Department>.ReferenceEquals(this.RosteringDepartments, value))
                {
                    this._rosteringDepartments = value;
                    this.RaisePropertyChanged("RosteringDepartments");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the event is null, so the check skips the call. It is protected
        /// virtual so a subclass can hook or replace notification.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
