/*
 * Pairs an integer category id with its text. OppotunityCategoryList has the same shape.
 */
namespace QuadaRo.viewModel
{
    public class CategoryDetail
    {
        public int CategoryId { get; set; }
        public string Category { get; set; }
    }
}
