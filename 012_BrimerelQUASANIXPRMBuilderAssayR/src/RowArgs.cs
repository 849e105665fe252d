/*
 * Carries the values of one acquisition row: the Acquisition itself, its m/z text, Z,
 * retention-time start and stop, polarity text, first and last mass, and a FAIMS flag.
 */
namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class RowArgs
    {
        public Acquisition Acquisition { get; }
        public string AcquisitionMZString { get; set; }
        public int Z { get; set; }
        public double RTStart { get; }
        public double RTStop { get; }
        public string Polarity { get; }
        public double FirstMass { get; }
        public double LastMass { get; }
        public bool IsFAIMS { get; }

        /// <summary>
        /// Only AcquisitionMZString and Z can change after construction; all other values are fixed
        /// here.
        /// </summary>
        public RowArgs(Acquisition acquisition, string mz_string, int z, double rt_start, double rt_stop,
            string polarity_string, double first_mass, double last_mass, bool is_faims)
        {
            this.Acquisition = acquisition;
            this.AcquisitionMZString = mz_string;
            this.Z = z;
            this.RTStart = rt_start;
            this.RTStop = rt_stop;
            this.Polarity = polarity_string;
            this.FirstMass = first_mass;
            this.LastMass = last_mass;
            this.IsFAIMS = is_faims;
        }
    }//CLASS
}//NAMESPACE
