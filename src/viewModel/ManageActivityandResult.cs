/*
 * Holds one activity row for display and tells listeners when a value changes. Each property with
 * a backing field stores the value and then calls OnPropertyChaned. That method raises
 * PropertyChanged with the property's name, so a bound view re-reads that one property. CreatedBY
 * is the only integer; the dates, ids and visibility flags are strings.
 */
using System.ComponentModel;

namespace QuadaRo.viewModel
{
    public class ManageActivityandResult : INotifyPropertyChanged
    {
        /// <summary>
        /// SubActivityType_ID, ActivityType_ID, remarks and EmailId are plain auto-properties.
        /// Setting them after a view has read them raises no PropertyChanged, so the view keeps the
        /// old value.
        /// </summary>
        public string SubActivityType_ID { get; set; }
        public string ActivityType_ID { get; set; }
        public string remarks { get; set; }
        public string EmailId { get; set; }
        /// <summary>
        /// Backing fields for the notifying properties below. Writing a field directly skips
        /// OnPropertyChaned, so go through the property when listeners must hear of the change.
        /// </summary>
        string _OrganisationName;
        string _Status;
        string _Category;
        int _CreatedBY;
        string _UserName;
        string _ActivityName;
        string _ActivityType;
        string _EndDate;
        string _StartDate;
        string _Activity_ID;
        string _CreatedDate;
        string _ActivityNo;
        string _ContactName;
        string _SubActivityName;
        string _IsOpenVisible;
        string _IsCloseVisible;
        /// <summary>
        /// Status
        /// </summary>
        public string Status
        {
            // The field is written before the notice so that a handler reading Status already sees
            // the new value. The setter notifies on every assignment, even when the value equals
            // the old one.
            set
            {
                _Status = value;
                OnPropertyChaned("Status");
            }
            get
            {
                return _Status;
            }
        }
        /// <summary>
        /// Category
        /// </summary>
        public string Category
        {
            set
            {
                _Category = value;
                OnPropertyChaned("Category");
            }
            get
            {
                return _Category;
            }
        }
        /// <summary>
        /// CreatedBY
        /// </summary>
        public int CreatedBY
        {
            // CreatedBY is an int, so a new instance reads 0 here, while the string properties
            // read null.
            set
            {
                _CreatedBY = value;
                OnPropertyChaned("CreatedBY");
            }
            get
            {
                return _CreatedBY;
            }
        }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName
        {
            set
            {
                _UserName = value;
                OnPropertyChaned("UserName");
            }
            get
            {
                return _UserName;
            }
        }
        /// <summary>
        /// ActivityName
        /// </summary>
        public string ActivityName
        {
            set
            {
                _ActivityName = value;
                OnPropertyChaned("ActivityName");
            }
            get
            {
                return _ActivityName;
            }
        }
        /// <summary>
        /// ActivityType
        /// </summary>
        public string ActivityType
        {
            set
            {
                _ActivityType = value;
                OnPropertyChaned("ActivityType");
            }
            get
            {
                return _ActivityType;
            }
        }
        /// <summary>
        /// EndDate
        /// </summary>
        public string EndDate
        {
            set
            {
                _EndDate = value;
                OnPropertyChaned("EndDate");
            }
            get
            {
                return _EndDate;
            }
        }
        /// <summary>
        /// StartDate
        /// </summary>
        public string StartDate
        {
            set
            {
                _StartDate = value;
                OnPropertyChaned("StartDate");
            }
            get
            {
                return _StartDate;
            }
        }
        /// <summary>
        /// Activity_ID
        /// </summary>
        public string Activity_ID
        {
            // Activity_ID holds an id as text, so comparing it with a numeric id needs a parse.
            set
            {
                _Activity_ID = value;
                OnPropertyChaned("Activity_ID");
            }
            get
            {
                return _Activity_ID;
            }
        }
        /// <summary>
        ///CreatedDate
        /// </summary>
        public string CreatedDate
        {
            set
            {
                _CreatedDate = value;
                OnPropertyChaned("CreatedDate");
            }
            get
            {
                return _CreatedDate;
            }
        }
        /// <summary>
        /// ActivityNo
        /// </summary>
        public string ActivityNo
        {
            set
            {
                _ActivityNo = value;
                OnPropertyChaned("ActivityNo");
            }
            get
            {
                return _ActivityNo;
            }
        }
        //ContactName
        public string ContactName
        {
            set
            {
                _ContactName = value;
                OnPropertyChaned("ContactName");
            }
            get
            {
                return _ContactName;
            }
        }
        //OrganisationName
        public string OrganisationName
        {
            set
            {
                _OrganisationName = value;
                OnPropertyChaned("OrganisationName");
            }
            get
            {
                return _OrganisationName;
            }
        }
        //SubActivityName
        public string SubActivityName
        {
            set
            {
                _SubActivityName = value;
                OnPropertyChaned("SubActivityName");
            }
            get
            {
                return _SubActivityName;
            }
        }

         //IsOpenVisible
        public string IsOpenVisible
        {
            // IsOpenVisible and IsCloseVisible hold text, not bool, so code treating them as flags
            // must compare or parse the string.
            set
            {
                _IsOpenVisible = value;
                OnPropertyChaned("IsOpenVisible");
            }
            get
            {
                return _IsOpenVisible;
            }
        }
        //IsCloseVisible
        public string IsCloseVisible
        {
            set
            {
                _IsCloseVisible = value;
                OnPropertyChaned("IsCloseVisible");
            }
            get
            {
                return _IsCloseVisible;
            }
        }
        /// <summary>
        /// Raised by every notifying setter. It stays null until a listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends PropertyChanged with the given name. With no subscribers the null check skips the
        /// call, so setters also work on objects nothing is bound to. The name must match the
        /// property exactly, for example "Status", or a listener filtering by name misses the
        /// change.
        /// </summary>
        void OnPropertyChaned(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
