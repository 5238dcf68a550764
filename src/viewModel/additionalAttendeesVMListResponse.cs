/*
 * Code and description pair nested inside each additional attendee entry.
 */
namespace QuadaRo.viewModel
{
    public class AdditionalAttendeesVMListResponse
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
