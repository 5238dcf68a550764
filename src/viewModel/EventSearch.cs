/*
 * Wraps a list of event rows under Status, Message and AuthToken. Each row has an int Id and text
 * fields, and CreationDates is held as a string, so sorting by date needs parsing first.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class EventSearchResult
    {
        public int Id { get; set; }
        public string ActivityNo { get; set; }
        public string Activity_Process { get; set; }
        public string Cost_venue { get; set; }
        public string POrganisationName { get; set; }
        public string CreationDates { get; set; }
        public string Material_Reqs { get; set; }
        public string TypeEvent { get; set; }
        public string Text { get; set; }
    }

    public class EventSearchObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<EventSearchResult> Result { get; set; }
    }
}
