/*
 * Pairs an integer order type id with its text.
 */
namespace QuadaRo.viewModel
{
    public class OrderTypeDetail
    {
        public int OrderTypeId { get; set; }
        public string OrderType { get; set; }
    }
}
