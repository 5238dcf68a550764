/*
 * Holds everything the outcome form sends, serialized with Json.NET into the ActivityOutcomeVM
 * part of the multipart request that ActivityOutcome.Submit posts. Submit fills only the fields of
 * the sections visible on the form, so the others stay null.
 */
using System;
using System.Collections.ObjectModel;
namespace QuadaRo.viewModel
{
    public partial class ActivityOutcomeRequest
    {
        public int UserID { get; set; }
        /// <summary>
        /// Ids are nullable so a dropdown left unselected leaves null rather than 0; Json.NET
        /// writes such nulls out by default.
        /// </summary>
        public Nullable<long> activityID { get; set; }
        public Nullable<long> activityTypeId { get; set; }
        public Nullable<long> subActivityTypeId { get; set; }
        public Nullable<long> outComeStatusId { get; set; }
        public string subjectTitle { get; set; }
        public Nullable<long> categoryId { get; set; }
        public Nullable<long> opportunityTypeId { get; set; }
        public Nullable<long> ProductId { get; set; }
        public Nullable<long> competitorId { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Dates travel as text built by the page: "dd/MM/yyyy", a space and hours:minutes for
        /// start, end and follow-up dates, and "dd/MM/yyyy" alone for the closure date.
        /// </summary>
        public string startDate { get; set; }
        public string endDate { get; set; }
        /// <summary>
        /// Filled from the footfall entry through Convert.ToInt16, so a value set by the page never
        /// exceeds 32767.
        /// </summary>
        public Nullable<int> footFall { get; set; }
        public string Mono { get; set; }
        public string Color { get; set; }
        public string FolloupStartDate { get; set; }
        public string FolloupEndDate { get; set; }
        public string OrganisationName { get; set; }
        public string EmailId { get; set; }
        public string Phone { get; set; }
        public Nullable<int> orderTypeId { get; set; }
        public Nullable<int> segmentid { get; set; }
        public Nullable<int> OrgId { get; set; }
        public Nullable<int> StateId { get; set; }
        public Nullable<int> CityId { get; set; }
        public string Name { get; set; }
        public string GST { get; set; }
        public string PAN { get; set; }
        public string Address { get; set; }
        public string TIN { get; set; }
        public string Proprietor { get; set; }
        public Nullable<int> PartnerId { get; set; }
        public Nullable<int> ResellerId { get; set; }
        public Nullable<int> SegmentId { get; set; }
        public Nullable<int> VerticaltId { get; set; }
        public string expectedClosureDate { get; set; }
        /// <summary>
        /// Null unless products were chosen; when set, it is the shared Utils list itself, with
        /// deleted entries included.
        /// </summary>
        public ObservableCollection<AddOppotunityProductsVM> AddOppotunityProductsVMList { get; set; }
    }
}
