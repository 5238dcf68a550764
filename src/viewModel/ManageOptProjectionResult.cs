/*
 * Holds one projection row: days, quantity and funnel, all kept as text.
 */
namespace QuadaRo.viewModel
{
    public class ManageOptProjectionResult
    {
        public string Days { get; set; }
        public string Quantity { get; set; }
        public string Funnel { get; set; }
    }
}
