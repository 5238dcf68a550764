/*
 * Carries one opportunity's data in a single object. It holds ids and amounts; the stage, status,
 * category, order and type both as ids and as text; dates as strings; and the product lines. It
 * also holds lists of stage, status, category and type entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    public class OpportunityRequest
    {
        public int UserID { get; set; }
        public int opportunityId { get; set; }
        public string opportunityIdShow { get; set; }
        public int activityId { get; set; }
        public string activityNo { get; set; }
        public int outcomeId { get; set; }
        /// <summary>
        /// stageId and statusId are nullable, so an unset stage reads null. The other ids here are
        /// plain ints and read 0 when unset; opportunityId on a new instance, for example, is 0.
        /// </summary>
        public int? stageId { get; set; }
        public int? statusId { get; set; }
        public int subActivityId { get; set; }
        public int quantity { get; set; }
        public int expectedValue { get; set; }
        public string subjectTitle { get; set; }
        public string OpportunityStage { get; set; }
        public string OpportunityStatus { get; set; }
        public int orderTypeId { get; set; }
        public string orderType { get; set; }
        public int categoryId { get; set; }
        public string OppoCategory { get; set; }
        public string expectedClosureDate { get; set; }
        public string followUpDate { get; set; }
        public int opportunityTypeId { get; set; }
        public string opportunityType { get; set; }
        public string opportunitySatge_Status { get; set; }
        public string remarks { get; set; }
        public string category { get; set; }
        public string organisationName { get; set; }
        public string Contact { get; set; }
        public string LastUpdated { get; set; }
        /// <summary>
        /// An ObservableCollection raises change notices when items are added or removed, unlike
        /// the List members below.
        /// </summary>
        public ObservableCollection<AddOppotunityProductsVM> AddOppotunityProductsVMList { get; set; }
        public List<OppotunityStagesList> OppotunityStagesList { get; set; }
        public List<OppotunityStatusList> OppotunityStatusList { get; set; }
        public List<OppotunityCategoryList> OppotunityCategoryList { get; set; }
        public List<OppotunityTypeList> OppotunityTypeList { get; set; }
        /// <summary>
        /// startDate, endDate and ActualCloseDate are strings, so nothing here checks that they
        /// hold valid dates.
        /// </summary>
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string ActualCloseDate { get; set; }

    }
}
