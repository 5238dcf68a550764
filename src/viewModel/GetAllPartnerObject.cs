using System.Collections.Generic;

namespace QuadaRo.viewModel
{
   /// <summary>
   /// Reply with every partner. AllPartner defines each row.
   /// </summary>
   public class GetAllPartnerObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<AllPartner> Result { get; set; }
    }
}
