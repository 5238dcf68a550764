/*
 * Defines lookup rows for departments, areas, regions, product categories and products, plus
 * AskQuestionObject, which carries a Status and Message with one list of each row type. The row
 * classes share no base type, so each list has to be filled on its own. Every list is null until
 * assigned, and this envelope has no AuthToken.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class DepartmentData
    {
        public int DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentDescription { get; set; }
        public bool Status { get; set; }
        public bool isDeleted { get; set; }
        public int ActionBy { get; set; }
        /// <summary>
        /// These dates are nullable, so a missing date stays null, unlike the bool flags above,
        /// which default to false.
        /// </summary>
        public DateTime? CreationDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

    public class AreaData
    {
        public int Mid { get; set; }
        public string ModuleName { get; set; }
        public string ModuleDescription { get; set; }
        public int ActionBy { get; set; }
        public bool Status { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public bool Is_Deleted { get; set; }
    }

    public class RegionData
    {
        public int RegionID { get; set; }
        public string RegionName { get; set; }
    }

    public class ProductCategoryData
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
    }

    public class ProductData
    {
        /// <summary>
        /// PartnerID is paired with a text PCategory, while ProductCategoryData keys on ProductID.
        /// Nothing here links the two row types.
        /// </summary>
        public int PartnerID { get; set; }
        public string PCategory { get; set; }
    }


    public class AskQuestionObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<DepartmentData> DeoartmentData { get; set; }
        public List<AreaData> AreaData { get; set; }
        public List<RegionData> RegionData { get; set; }
        public List<ProductCategoryData> ProductCategoryData { get; set; }
        public List<ProductData> ProductData { get; set; }
    }
}
