/*
 * Writes progress for a loop of known length to the console, either as a percentage once per fixed
 * stride of calls or as a count on every call. Both methods advance the same counter, so mixing
 * them on one instance shifts when percentages appear.
 */
using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class ProgressToConsole
    {
        const double DEFAULT_REPORT_FRACTION = 0.05;

        double _report_fraction;
        int _total_iterations;
        int _report_stride;
        int _elapsed_periods;
        int _counter;
        string _process_name;

        public ProgressToConsole(int total_iterations,
                                 string process_name = "Process", 
                                 double report_fraction = DEFAULT_REPORT_FRACTION
                                 )
        {
            _process_name = process_name;
            _report_fraction = report_fraction;
            
            if (report_fraction < 0.0)
            {
                throw new System.ArgumentException( "Report fraction should not be < 0" );
            }

            _total_iterations = total_iterations;

            Console.WriteLine(string.Format("Total of {0} iterations to do for {1}",
                                               total_iterations, process_name )
                                               );

            // Example: 200 iterations at 0.05 give a stride of 10; a fraction of 0 or a small
            // total still gives a stride of 1.
            _report_stride = Math.Max(1, (int)(_total_iterations * report_fraction));

            _elapsed_periods = 0;
            _counter = 0;
        }

        public bool ReportProgressPeriodically()
        {
            bool reported = false;
            // Report every x% 
            if (_counter % _report_stride == 0)
            {
                // The percentage counts periods already reported, not the counter, so the calls at
                // counter 0, 10 and 20 print 0, 5 and 10 percent.
                double done_so_far = 100.0 * (_elapsed_periods * _report_fraction);

                // The carriage return lets the next message overwrite this line.
                Console.Write(string.Format("Progress : {0:f0} %\r",
                                                 done_so_far) );

                _elapsed_periods++;
                reported = true;
            }

            _counter++;

            return reported;
        }

        public void ReportProgressOnEachIteration()
        {
            Console.Write( 
                string.Format("Progress : {0} / {1}\r",this._counter,this._total_iterations));

            _counter++;
        }

        public void FinalMessage()
        {
            // The leading newline moves past the line left open by the overwriting progress
            // output.
            Console.WriteLine("\nFinished with {0}", this._process_name);
        }

    }
}
