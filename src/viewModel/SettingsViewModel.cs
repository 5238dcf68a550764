/*
 * Declares the id and name pairs for cities, states, segments and verticals. StateResponse,
 * CityResponse and SegmentVerticalResponse carry them as lists, and each int id is 0 unless set.
 */
namespace QuadaRo.viewModel
{
    public class City
    {
        public string CityName { get; set; }
        public int CityID { get; set; }
    }

    public class State
    {
        public string Statename { get; set; }
        public int StateID { get; set; }
    }

    public class SegmentResult
    {
        public string Segment_Name { get; set; }
        public int Segment_id { get; set; }
    }

    public class VerticalResult
    {
        public string VerticalName { get; set; }
        public int Vertical_ID { get; set; }
    }

}
