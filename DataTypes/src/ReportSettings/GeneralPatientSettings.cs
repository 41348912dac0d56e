/*
 * Holds filters for a patient report: an office id, an orthodontist id, a list of status ids, and
 * the office and doctor abbreviations shown in the subtitle. Each setter notifies only on a
 * change, and the Status getter never returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class GeneralPatientSettings : ReportSettings
    {
        #region Vars

        /// <summary>
        /// Both ids start at 0, and nothing in this class gives 0 a special meaning.
        /// </summary>
        [DataMember] protected int  _officeId;
        [DataMember] protected int  _orthodontistId;
        /// <summary>
        /// Can be null after deserialization, because serializers of this kind do not run the
        /// constructor; the Status getter handles that case.
        /// </summary>
        [DataMember] protected List<int> _status;

        /// <summary>
        /// The constructor does not set these, so they start as null.
        /// </summary>
        [DataMember] protected string  _officeAbbr;
        [DataMember] protected string  _orthodontistAbbr;


        #endregion
        #region Properties

        public GeneralPatientSettings()
        {
            _officeId = 0;
            _orthodontistId = 0;
            _status = new List<int>();
        }


        public int  OfficeId
        {
            get
            {
                return _officeId;
            }
            set
            {
                if (value != _officeId)
                {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }

        public int  OrthodontistId
        {
            get
            {
                return _orthodontistId;
            }
            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }

        public List<int>  Status
        {
            get
            {
                if ( _status == null )
                {
                    _status = new List<int>();
                }
                return _status;
            }
            set
            {
                // The comparison is by reference, so adding to or removing from the returned list
                // raises no notification; only assigning a different list does.
                if (value != _status)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        public string OfficeAbbr
        {
            get
            {
                return _officeAbbr;
            }
            set
            {
                if (value != _officeAbbr)
                {
                    _officeAbbr = value;
                    NotifyPropertyChanged("OfficeAbbr");
                }
            }
        }

        public string OrthodontistAbbr
        {
            get
            {
                return _orthodontistAbbr;
            }
            set
            {
                if (value != _orthodontistAbbr)
                {
                    _orthodontistAbbr = value;
                    NotifyPropertyChanged("OrthodontistAbbr");
                }
            }
        }

        #endregion Properties
        #region Overriden Methods

        public override void UpdateSubtitle()
        {
            // Built up in four steps on the inherited Subtitle. A null abbreviation adds nothing,
            // so with neither set the result is "Office:  Doctor: ".
            Subtitle = "Office: ";
            Subtitle += _officeAbbr;
            Subtitle += " Doctor: ";
            Subtitle += _orthodontistAbbr;

        }

        #endregion
    }
}
