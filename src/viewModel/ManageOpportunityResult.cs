/*
 * Holds one opportunity row for display and reports changes to listeners, using the same scheme as
 * ManageActivityandResult. Each property with a backing field stores the value and then calls
 * OnPropertyChaned, which raises PropertyChanged with the property's name so a bound view re-reads
 * it. Besides the activity members, it adds opportunity number and id, expected closure date,
 * quantity and expected value, all as strings. CreatedBY is the only integer.
 */
using System.ComponentModel;

namespace QuadaRo.viewModel
{
    public class ManageOpportunityResult : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties. Assigning a field directly bypasses the
        /// change notice.
        /// </summary>
        string _OrganisationName;
        string _Status;
        string _Category;
        int _CreatedBY;
        string _UserName;
        string _ActivityName;
        string _EndDate;
        string _StartDate;
        string _Activity_ID;
        string _CreatedDate;
        string _ActivityNo;
        string _ContactName;
        string _SubActivityName;
        string _IsOpenVisible;
        string _IsCloseVisible;
        string _ExpectedClosureDate;
        string _Quantity;
        string _OpportunityNo;
        string _OpportunityID;
        string _ExpectedValue;
        /// <summary>
        /// remarks and Subject are auto-properties that raise no notice, so changing them after
        /// binding leaves a view showing the old text.
        /// </summary>
        public string remarks { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Status
        /// </summary>
        public string Status
        {
            // The field is set first and the notice raised second, so a handler that reads Status
            // in response gets the new value. Every assignment notifies, even one that repeats the
            // current value.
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
            // An int, so a new instance reads 0 here, while the string members read null.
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
        /// ExpectedClosureDate
        /// </summary>
        public string ExpectedClosureDate
        {
            // ExpectedClosureDate is a string, so comparing or ordering by date needs parsing
            // first. Sorting the raw text does not in general sort by date.
            set
            {
                _ExpectedClosureDate = value;
                OnPropertyChaned("ExpectedClosureDate");
            }
            get
            {
                return _ExpectedClosureDate;
            }
        }
        /// <summary>
        /// Quantity
        /// </summary>
        public string Quantity
        {
            // Quantity is text here, while OpportunityRequest holds quantity as int. Moving a
            // value between the two needs a parse one way and ToString the other.
            set
            {
                _Quantity = value;
                OnPropertyChaned("Quantity");
            }
            get
            {
                return _Quantity;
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
        /// OpportunityNo
        /// </summary>
        public string OpportunityNo
        {
            set
            {
                _OpportunityNo = value;
                OnPropertyChaned("OpportunityNo");
            }
            get
            {
                return _OpportunityNo;
            }
        }
        /// <summary>
        /// OpportunityID
        /// </summary>
        public string OpportunityID
        {
            // OpportunityID is text, whereas OpportunityRequest.opportunityId is an int.
            set
            {
                _OpportunityID = value;
                OnPropertyChaned("OpportunityID");
            }
            get
            {
                return _OpportunityID;
            }
        }
        /// <summary>
        /// Activity_ID
        /// </summary>
        public string Activity_ID
        {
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
        //ExpectedValue
        public string ExpectedValue
        {
            // ExpectedValue is text, while OpportunityRequest.expectedValue is an int. A value
            // such as "2500" must be parsed to 2500 before it goes there, and text that is not a
            // whole number cannot be carried across.
            set
            {
                _ExpectedValue = value;
                OnPropertyChaned("ExpectedValue");
            }
            get
            {
                return _ExpectedValue;
            }
        }

        //IsOpenVisible
        public string IsOpenVisible
        {
            // IsOpenVisible and IsCloseVisible are strings, as on ManageActivityandResult, so code
            // using them as flags compares the text.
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
        /// Raised by the notifying setters. It stays null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name, and the null check lets setters run when
        /// nothing listens. The string must match the property name, for example "ExpectedValue",
        /// or a listener filtering by name misses it.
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
