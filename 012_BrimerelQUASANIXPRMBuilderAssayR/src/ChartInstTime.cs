/*
 * Fills the cycle-time chart with one series for the refined precursors, then one series per
 * optimised acquisition list, each with a legend giving its precursor count. It then adds a dashed
 * horizontal line at the user's cycle time. Each ChartDataSeries yields a two-column array of
 * instrument time in milliseconds, which ChartLinearSeries plots. The line comes last because
 * SetSeries clears the chart and fixes the line's length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class ChartInstTime
    {
        private ChartDataSeries refined_precursor_data ;

        public ChartInstTime(ChartLinearSeries inst_time_series_chart)
        {
            this.refined_precursor_data = new ChartDataSeries();
            this.InstTimeSeriesChart = inst_time_series_chart;
            this.InstTimeSeriesChart.YAxisName = "Cycle Time (msec)";
        }
        private ChartLinearSeries InstTimeSeriesChart { get; }    
        public void Update(List<Precursor> refined_precursors, List<List<Acquisition>> opt_acquisition_list, RefinementParams refinement_params)
        {
            // Under absolute quantitation every legend gets a "(Heavy)" line, e.g. "Refined:
            // 40\n(Heavy) Precursors".
            string units_string = (refinement_params.IsAbsoluteQuan.Value == true) ? "\n(Heavy)" : "";
            refined_precursor_data.SetData(refined_precursors, refinement_params);
            List<double[,]> inst_time_total_msec = new List<double[,]> { this.refined_precursor_data.InstrumentTimeMSec };
            List<string> legend_totals = new List<string> { string.Format("Refined: {0}{1} Precursors",
                                                                    refined_precursors.Count, units_string) };

            // Assays are numbered from 1 in list order, so two acquisition lists give three
            // series: Refined, Assay 1 and Assay 2.
            int assay_number = 1;
            foreach (List<Acquisition> acquisitions in opt_acquisition_list)
            {
                //Add the points to the inst_time_total list
                ChartDataSeries data = new ChartDataSeries();
                data.SetData(acquisitions, refinement_params);
                inst_time_total_msec.Add(data.InstrumentTimeMSec);

                //Add the corresponding legends
                StringBuilder sb = new StringBuilder(string.Format("Assay {0}: {1}{2} Precursors", assay_number++,
                                                                acquisitions.Sum(x => x.Precursors.Count), units_string));
                //for DIA, indentify the number of singular cycles (acquisitions)
                if (refinement_params.IsTDIA == true)
                {
                    sb.Append(string.Format("\n{0} Acquisitions", acquisitions.Count));
                }
                legend_totals.Add(sb.ToString());
            }
            InstTimeSeriesChart.SetSeries(inst_time_total_msec, legend_totals);
            SetUserValues(refinement_params);
        }

        public void SetUserValues(RefinementParams refinement_params)
        {
            // Converts seconds to milliseconds to match the y axis, so a cycle time of 1.5 s draws
            // the line at 1500.
            this.InstTimeSeriesChart.SetUserHorizontalLine(refinement_params.CycleTimeSec.Value * 1000, "User Cycle Time");
        }

    }
}
