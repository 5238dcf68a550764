/*
 * Holds data classes for a Marcom status/message reply and a static Utils class that view models
 * use as shared app-wide state. Utils keeps flags, the user id, upload and attendee lists,
 * opportunity products, filter dates and notification data. Every member is static, so a value
 * written by one page is what every other reader sees until it is overwritten.
 */
using QuadaRo;
using System;
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    public class MarcomViewValue
    {
        public int catid { get; set; }
        public int productid { get; set; }
        public int Printable { get; set; }
        public int id { get; set; }
        public int uploadid { get; set; }
        public string filea { get; set; }
        public string size { get; set; }
        public int download { get; set; }
        public string dateof { get; set; }
        public string thumbnail { get; set; }
        
    }

    /// <summary>
    /// Pairs a status and message with a MarcomViewResult and a single MarcomViewValue.
    /// </summary>
    public class MarcomViewRootObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public MarcomViewResult Result { get; set; }
        public MarcomViewValue Value { get; set; }

    }

    public class Utils
    {
        /// <summary>
        /// These strings start as "" rather than null, so reading them before assignment is safe.
        /// </summary>
        public static string Add = "";
        public static string Add_Contact = "";
        public static string Add_Activity = "";
        public static string Add_Outcome = "";
        public static string Add_Attendees = "";
        public static string File_upload = "";
        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        public static int UserId;
        /// <summary>
        /// Starts empty; ObservableCollection raises change notifications, so bound views update as
        /// items are added or removed.
        /// </summary>
        public static ObservableCollection<FileUploadModel> FileUploadList = new ObservableCollection<FileUploadModel>();
        /// <summary>
        /// Has no initializer, so it is null until assigned; check it before enumerating.
        /// </summary>
        public static ObservableCollection<AdditionalAttendeesVMNewList> VMLists;
        public static ObservableCollection<AdditionalAttendeesVMNewList> UpdatedVMLists = new ObservableCollection<AdditionalAttendeesVMNewList>();

        public static AddOppotunityProductsVM addOppotunityProductsVM { get; set; }
        /// <summary>
        /// Also null until assigned, unlike UpdatedOppotunityProductsVMList below.
        /// </summary>
        public static ObservableCollection<AddOppotunityProductsVM> FinalOpportunityProductsVMList { get; set; }
        public static ObservableCollection<AddOppotunityProductsVM> UpdatedOppotunityProductsVMList
            = new ObservableCollection<AddOppotunityProductsVM>();

        public static string SearchFilterValue { get; set; }

        /// <summary>
        /// Unset DateTime properties read as DateTime.MinValue.
        /// </summary>
        public static DateTime StartDate { get; set; }
        public static DateTime EndDate { get; set; }
        public static string ActivityType { get; set; }

        public static string CustomerType { get; set; }

        public static int Type { get; set; }

        public static DateTime GraphStartDate { get; set; }
        public static DateTime GraphEndDate { get; set; }

        public static string NotificationType { get; set; }

        public static string NotificationToken { get; set; }

        /// <summary>
        /// The private constructor blocks creating Utils instances from outside the class, so
        /// callers use only the static members.
        /// </summary>
        private Utils()
        {
            UpdatedVMLists = new ObservableCollection<AdditionalAttendeesVMNewList>();
        }
    }
}
