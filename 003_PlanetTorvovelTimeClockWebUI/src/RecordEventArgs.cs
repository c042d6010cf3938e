/*
 * Carries the event data a handler needs to know which record was touched and what happened to it:
 * an id, an action kind and a free-text description. The public constructors require both id and
 * action. The protected ones let derived argument types start from only an id or only an action.
 * Description is empty unless passed in, except after the parameterless constructor, which leaves
 * it null.
 */
using System;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    # region Record

    public class RecordEventArgs : EventArgs
    {
        private int _recordId;
        private string _description;
        private ActionType _action;

        /// <summary>
        /// Leaves the id at 0, the action at Unknown (the enum's zero value) and the description
        /// null.
        /// </summary>
        protected RecordEventArgs() { }

        protected RecordEventArgs(int recordId)
        {
            _recordId = recordId;
            _action = ActionType.Unknown;
            _description = string.Empty;
        }

        /// <summary>
        /// The record id stays at its default of 0 here.
        /// </summary>
        protected RecordEventArgs(ActionType action)
        {
            _action = action;
            _description = string.Empty;
        }

        public RecordEventArgs(int recordId, ActionType action)
        {
            _recordId = recordId;
            _action = action;
            _description = string.Empty;
        }

        public RecordEventArgs(int recordId, ActionType action, string description)
        {
            _recordId = recordId;
            _action = action;
            _description = description;
        }

        public int RecordId
        {
            get
            {
                return _recordId;
            }
            set
            {
                _recordId = value;
            }
        }

        public ActionType Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Unknown is the first member, so it is the value of any action field that was never
        /// assigned.
        /// </summary>
        public enum ActionType
        { 
            Unknown,
            Add,
            Edit,
            Delete,
            SelectedIndexChanged
        }
    }

    # endregion
}
