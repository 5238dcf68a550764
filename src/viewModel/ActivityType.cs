/*
 * Carries an activity type; Submit reads ActivityType_Id, and the SubActivity method sends
 * ActivityTypeID.
 */
namespace QuadaRo.viewModel
{
    public class ActivityType
    {
        public int ActivityType_Id { get; set; }
        public string ActivityType_Name { get; set; }
        public string ActivityType_Description { get; set; }
        public int ActivityTypeID { get; set; }
    }
}
