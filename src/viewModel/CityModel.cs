/*
 * Wraps a list of CityResult1 rows under Status, Message and AuthToken. Each row is an int CityID
 * with a name, while CSPuserprofilesend and PartnerSendData hold CityID as a string.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class CityResult1
    {
        public int CityID { get; set; }
        public string CityName { get; set; }
    }

    public class CityObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<CityResult1> Result { get; set; }
    }
}
