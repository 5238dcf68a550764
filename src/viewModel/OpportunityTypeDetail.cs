/*
 * Pairs an A_ID with OpportunityStatus text. OppotunityTypeList has the same shape.
 */
namespace QuadaRo.viewModel
{
    public class OpportunityTypeDetail
    {
        public int A_ID { get; set; }
        public string OpportunityStatus { get; set; }
    }
}
