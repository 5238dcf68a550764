/*
 * One additional attendee as held in Utils.UpdatedVMLists and sent with the add-activity request,
 * carrying names, contact details and a nested code entry.
 */
using System;

namespace QuadaRo.viewModel
{
    public partial class AdditionalAttendeesVMNewList
    {
        public AdditionalAttendeesVMListResponse AdditionalAttendeesVMList { get; set; }

        public int Type { get; set; }

        public int RealTime { get; set; }
        public string FName { get; set; }
        public string LName { get; set; }
        public string EmailID { get; set; }
        public string MobileNo { get; set; }
        public string Address { get; set; }
    }
}
