/*
 * Pairs an existing SubCentreKPI with a new start date and an optional new end date, and raises
 * PropertyChanged whenever one of the three changes. It has its own event handling instead of a
 * Record base.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    public class SubCentreKpiEdit : System.ComponentModel.INotifyPropertyChanged
    {
        //instance variables
        private SubCentreKPI _oldSubCentreKpi;
        private System.DateTime _newKpiDateStart;
        private System.DateTime? _newKpiDateEnd;

        #region Data Member Accessors For Propertygrid

        [DataMember]
        public SubCentreKPI OldSubCentreKpi
        {
            get { return _oldSubCentreKpi; }
            set
            {
                // object.Equals treats null over null as no change. Otherwise it defers to
                // SubCentreKPI's own Equals, which decides whether assigning another instance
                // raises the event.
                if (!Equals(OldSubCentreKpi, value))
                {
                    _oldSubCentreKpi = value;
                    RaisePropertyChanged("OldSubCentreKpi");
                }
            }
        }

        [DataMember]
        public System.DateTime NewKpiDateStart
        {
            get { return _newKpiDateStart; }
            set
            {
                if (!NewKpiDateStart.Equals(value))
                {
                    _newKpiDateStart = value;
                    RaisePropertyChanged("NewKpiDateStart");
                }
            }
        }

        [DataMember]
        public System.DateTime? NewKpiDateEnd
        {
            get { return _newKpiDateEnd; }
            set
            {
                // Null over null is no change; a date replacing null, or null replacing a date,
                // raises the event.
                if (!NewKpiDateEnd.Equals(value))
                {
                    _newKpiDateEnd = value;
                    RaisePropertyChanged("NewKpiDateEnd");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Skipped when nothing subscribes, because the event field is then null.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged Members
    }
}
