/*
 * Pairs a label with a count kept as text. lable and Label are distinct properties.
 */
namespace QuadaRo.viewModel
{
    public class ManageActivityTypeResult
    {
        public string lable { get; set; }
        public string Count { get; set; }
        public string Label { get; set; }
    }
}
