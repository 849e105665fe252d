/*
 * Builds a two-column matrix that pairs retention time in minutes (column 0) with instrument time
 * (column 1) for one chart series. It starts empty, and precursors are wrapped as acquisitions
 * before the same path is taken.
 */
using Accord.Math;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
	public class ChartDataSeries
	{
		public double[,] InstrumentTimeMSec { get; set; }

		public ChartDataSeries()
		{
			InstrumentTimeMSec = Matrix.Create<double>(0, 0, 0.0);
		}

		public void SetData(List<Precursor> precursors, RefinementParams refinement_params)
		{
			SetData(precursors.Select(x => new Acquisition(x, refinement_params)).ToList(), refinement_params);
		}
		
		public void SetData(List<Acquisition> acquisitions, RefinementParams refinement_params)
		{
			// With an empty list the matrix is left as it was, not reset, so the previous series
			// stays on show.
			if (acquisitions.Count > 0)
			{
				var inst_time = new InstTimeHelper(acquisitions, refinement_params);
				inst_time.AddAcquisitionList(acquisitions, refinement_params);
				// The row count comes from RetentionTimesMin, and the helper's instrument-time
				// array fills the second column beside it.
				InstrumentTimeMSec = Matrix.Create<double>(inst_time.RetentionTimesMin.Length, 2, 0.0);
				InstrumentTimeMSec.SetColumn(0, inst_time.RetentionTimesMin);
				InstrumentTimeMSec.SetColumn(1, inst_time.InstrumentTimeMSec);
			}
		}
	}
}
