/*
 * Shapes the event-list reply; BindEvents binds EventDetails, and Submit sends the chosen event's
 * ID.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class EventsResponse : CommonResonse
    {
        public List<Events> EventDetails { get; set; }
    }

    public class Events
    {
        public int ID { get; set; }
        public string EventName { get; set; }
    }
}
