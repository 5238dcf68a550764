/*
 * Supplies fixed sample data for a two-line chart. The constructor fills LineData1 and LineData2
 * with seven ChartDataModel points each, over the same labels in the same order, so both
 * collections exist as soon as an instance does.
 */
using System.Collections.ObjectModel;


namespace QuadaRo.viewModel
{
    public class LineSeriesViewModel
    {
        public ObservableCollection<ChartDataModel> LineData1 { get; set; }
        public ObservableCollection<ChartDataModel> LineData2 { get; set; }

        public LineSeriesViewModel()
        {
            LineData1 = new ObservableCollection<ChartDataModel>
            {

                 new ChartDataModel("2005", 60),
                 new ChartDataModel("2006", 42),
                 new ChartDataModel("2007", 62),
                 new ChartDataModel("2008", 82),
                 new ChartDataModel("2009", 84),
                 new ChartDataModel("2010", 98),
                 new ChartDataModel("2011", 85)
            };
            // Each value is its LineData1 counterpart minus 30; for example, 60 becomes 30 and 98
            // becomes 68, so the two lines run parallel.
            LineData2 = new ObservableCollection<ChartDataModel>
            {
                 new ChartDataModel("2005", 30),
                 new ChartDataModel("2006", 12),
                 new ChartDataModel("2007", 32),
                 new ChartDataModel("2008", 52),
                 new ChartDataModel("2009", 54),
                 new ChartDataModel("2010", 68),
                 new ChartDataModel("2011", 55)
            };
        }

    }
}
