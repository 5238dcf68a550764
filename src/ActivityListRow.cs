/*
 * Holds one activity row as thirteen read-only properties, each with its own generic type, set
 * once by the constructor. Nothing here checks or converts a value, so the caller's types decide
 * what the bindings see.
 */
namespace QuadaRo
{
    /// <summary>
    /// Row of the activity list (ManageActivityListGraph): the thirteen projected values, read by
    /// the row template's bindings and by the row taps.
    /// </summary>
    public class ActivityListRow<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>
    {
        /// <summary>
        /// Arguments map onto the properties by position only; swapping two of the same type, such
        /// as the start and end dates, compiles and quietly shows the wrong values.
        /// </summary>
        public ActivityListRow(T1 activityID, T2 activityNo, T3 category, T4 PRorganisationName, T5 PRName, T6 activityType, T7 subActivityType, T8 startDate, T9 endDate, T10 ActivityStatus, T11 status, T12 IsOpenVisible, T13 IsCloseVisible)
        {
            this.activityID = activityID;
            this.activityNo = activityNo;
            this.category = category;
            this.PRorganisationName = PRorganisationName;
            this.PRName = PRName;
            this.activityType = activityType;
            this.subActivityType = subActivityType;
            this.startDate = startDate;
            this.endDate = endDate;
            this.ActivityStatus = ActivityStatus;
            this.status = status;
            this.IsOpenVisible = IsOpenVisible;
            this.IsCloseVisible = IsCloseVisible;
        }

        /// <summary>
        /// Get-only properties with no change notification: a row never changes after construction,
        /// so showing a changed activity takes a new row object.
        /// </summary>
        public T1 activityID { get; }
        public T2 activityNo { get; }
        public T3 category { get; }
        public T4 PRorganisationName { get; }
        public T5 PRName { get; }
        public T6 activityType { get; }
        public T7 subActivityType { get; }
        public T8 startDate { get; }
        public T9 endDate { get; }
        public T10 ActivityStatus { get; }
        public T11 status { get; }
        /// <summary>
        /// Both visibility values are stored as given; nothing here makes them exclusive.
        /// </summary>
        public T12 IsOpenVisible { get; }
        public T13 IsCloseVisible { get; }
    }
}
