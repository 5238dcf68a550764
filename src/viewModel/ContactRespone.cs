/*
 * Shapes the contact-list reply. ContactResponse adds ContactsDetails to the inherited Status, and
 * BindContact binds that list directly to the contact picker. Submit reads only Contact_ID from
 * the chosen ContactList, and the other fields use nullable numbers and dates.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class ContactResponse : CommonResonse
    {

        public List<ContactList> ContactsDetails { get; set; }
    }

    public class ContactList
    {
        public int Contact_ID { get; set; }
        public string Contact_Code { get; set; }
        public int? Account_ID { get; set; }
        public string Activity_Remarks { get; set; }
        public double? Entity_Matrix { get; set; }
        public string Contact_Name { get; set; }
        public string Contact_Proj_Indicator { get; set; }
        public string Designation { get; set; }
        public int? UserID { get; set; }
        public DateTime? Modified_Date { get; set; }
        public string Modified_By { get; set; }
        public string Contact_Long_Desc { get; set; }
    }
}
