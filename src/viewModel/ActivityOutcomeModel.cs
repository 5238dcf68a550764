/*
 * Holds the data for recording an activity outcome: one flat request of ids, names, date strings
 * and remarks, with nested lists of attached files and of opportunity products. Each product row
 * carries its own product and model choice lists, whose entries have selection flags. Chosen files
 * are held separately, with slots for a picker result or a media result. The types carry data only
 * and have no methods.
 */
using System;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    class ActivityOutcomeModel
    {
    }
    /// <summary>
    /// Only outComeStatusId and UserID are non-nullable, so they read 0 when never set, while every
    /// other numeric field stays null until filled. Dates such as followUpDate, startDate and
    /// expectedClosureDate are strings, so their format is whatever the filling code writes.
    /// </summary>
    public class ActivityOutcomeRequest
    {
        public long outComeStatusId { get; set; }
        public int UserID { get; set; }
        public int? tempPID { get; set; }
        public long? activityID { get; set; }
        public long? parentActivityID { get; set; }
        public string followUpDate { get; set; }
        public string ClosureDate { get; set; }
        public long? activityTypeId { get; set; }
        public string activityType { get; set; }
        public long? subActivityTypeId { get; set; }
        public string subActivityType { get; set; }
        public long? competitorId { get; set; }
        public string CompetitorName { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string status { get; set; }
        public long? opportunityId { get; set; }
        public string subjectTitle { get; set; }
        public int? orderTypeId { get; set; }
        public int? categoryId { get; set; }
        public string expectedClosureDate { get; set; }
        public int? opportunityTypeId { get; set; }
        public int? UsertypeId { get; set; }
        public string FolloupStartDate { get; set; }
        public string FolloupEndDate { get; set; }
        public string OrganisationName { get; set; }
        public string Name { get; set; }
        public string EmailId { get; set; }
        public string Phone { get; set; }
        public int? StateId { get; set; }
        public int? CityId { get; set; }
        public int? PartnerId { get; set; }
        public string GST { get; set; }
        public int? workFlowProductId { get; set; }
        public int? ProductId { get; set; }
        public string Proprietor { get; set; }
        public string PAN { get; set; }
        public string TIN { get; set; }
        public int? SegmentId { get; set; }
        public int? VerticaltId { get; set; }
        public int? ResellerId { get; set; }
        public string Address { get; set; }
        public int? footFall { get; set; }
        public string Mono { get; set; }
        public string Color { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Attachments and product rows travel inside the request itself, and either list may be
        /// null when nothing was added.
        /// </summary>
        public ObservableCollection<HttpPostedFileBase> file { get; set; }
        public ObservableCollection<AddOppotunityProductsVM> AddOppotunityProductsVMList { get; set; }

    }

    /// <summary>
    /// InputStream is a string, not a stream, so file bytes have to be turned into text before they
    /// fit here.
    /// </summary>
    public class HttpPostedFileBase
    {
        public int ContentLength { get; set; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
        public string InputStream { get; set; }
    }
    /// <summary>
    /// Holds one chosen attachment, with separate slots for a Plugin.FilePicker result and a
    /// Plugin.Media result; nothing here requires exactly one of them to be set.
    /// </summary>
    public class FileUploadModel
    {
        public int Index { get; set; }
        public string FileName { get; set; }
        public Plugin.FilePicker.Abstractions.FileData files { get; set; }
        public Plugin.Media.Abstractions.MediaFile mediaData { get; set; }
        public string ImagePath { get; set; }
    }
    /// <summary>
    /// IsDeleted lets a row be flagged as removed while it stays in the list; quantity and
    /// expectedValue are ints, so fractional amounts cannot be held.
    /// </summary>
    public class AddOppotunityProductsVM
    {
        public int Index { get; set; }
        public int? productId { get; set; }
        public long? ProductDetailsId { get; set; }
        public long? opportunityId { get; set; }
        public int? ModelNumberId { get; set; }
        public string productName { get; set; }
        public string modelNumberName { get; set; }
        public int? quantity { get; set; }
        public int? expectedValue { get; set; }
        public bool IsDeleted { get; set; }
        public ObservableCollection<ProductListBindVM> ProductListBindVMList { get; set; }
        public ObservableCollection<ModelListBindVM> ModelListBindVMList { get; set; }
    }

    public class ProductListBindVM
    {
        public int productID { get; set; }
        public string productName { get; set; }
        /// <summary>
        /// Nullable, so it has three states: null, true or false.
        /// </summary>
        public bool? selected { get; set; }

    }

    public class ModelListBindVM
    {
        public int Id { get; set; }
        public string Material_description { get; set; }
        public string ProductName { get; set; }
        public bool? selected { get; set; }
    }


}
