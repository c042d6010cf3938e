/*
 * Describes a function room with a name, a floor area, an image file name and its bytes, and an
 * optional site. The id lives in the base Record's RecordId, and its setter writes only when the
 * value differs. Every other setter also stores and notifies only on change. SqlParameters emits
 * the id through the input/output helper plus five input values, while IsDeleted and IsChanged are
 * carried only in serialization.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// No constructor is declared, so the compiler supplies a public parameterless one that calls
    /// the base constructor.
    /// </summary>
    [DataContract]
    public class FunctionRoom : Record
    {
        [DataMember]
        public int FunctionRoomId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // The check runs against the id as read back through Utilities.ToInt, so the
                // comparison happens on the int view of RecordId.
                if (!FunctionRoomId.Equals(value))
                {
                    RecordId = value;
                    RaisePropertyChanged("FunctionRoomId");
                }
            }
        }

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private decimal? _squareMetre;
        [DataMember]
        public decimal? SquareMetre
        {
            get { return _squareMetre; }
            set
            {
                // decimal? Equals compares numeric value, so replacing 12.5 with 12.50 is treated
                // as unchanged.
                if (!SquareMetre.Equals(value))
                {
                    _squareMetre = value;
                    RaisePropertyChanged("SquareMetre");
                }
            }
        }

        private string _imageFileName;
        [DataMember]
        public string ImageFileName
        {
            get { return _imageFileName; }
            set
            {
                if (!Object.ReferenceEquals(ImageFileName, value))
                {
                    _imageFileName = value;
                    RaisePropertyChanged("ImageFileName");
                }
            }
        }

        private byte[] _imageContent;
        [DataMember]
        public byte[] ImageContent
        {
            get { return _imageContent; }
            set
            {
                // Arrays compare by reference here. A new array with identical bytes still
                // replaces the field and raises the event, while changing the stored array in
                // place raises nothing.
                if (!object.ReferenceEquals(ImageContent, value))
                {
                    _imageContent = value;
                    RaisePropertyChanged("ImageContent");
                }
            }
        }

        private int? _siteId;
        [DataMember]
        public int? SiteId
        {
            get { return _siteId; }
            set
            {
                // int? Equals matches null only with null, so clearing a site (5 to null) and
                // setting one (null to 5) both notify.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // IsChanged is only a stored, notifying flag; nothing in this class sets it when
                // other properties change.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // The order differs from ColumnNames: SiteId comes right after Name here.
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter("FunctionRoomId", NullableRecordId),
                Utilities.MakeInputParameter("Name", Name),
                Utilities.MakeInputParameter("SiteId", SiteId),
                Utilities.MakeInputParameter("SquareMetre", SquareMetre),
                Utilities.MakeInputParameter("ImageFileName", ImageFileName),
                Utilities.MakeInputParameter("ImageContent", ImageContent)
            };
        }

        public static class ColumnNames
        {
            public const string FunctionRoomId = "FunctionRoomId";
            public const string Name = "Name";
            public const string SquareMetre = "SquareMetre";
            public const string ImageFileName = "ImageFileName";
            public const string ImageContent = "ImageContent";
            public const string SiteId = "SiteId";
        }

    }
}
