namespace QuadaRo.viewModel
{
    /// <summary>
    /// One chart point: a category name and its value.
    /// </summary>
    public class ChartDataModel
    {
        public ChartDataModel(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public double Value { get; set; }
    }
}
