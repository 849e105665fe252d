/*
 * Tells a caller that is accumulating scans when a full acquisition cycle is in hand. For
 * extraction types other than AllScans it is a count check against the cycle size. For AllScans it
 * learns the cycle's last definition from the precursor sequence and then reports ready each time
 * that definition repeats.
 */
using RTSerialization;
using Brimerel.QUASANIX.Glutamate;

namespace RetentionTimeAlignment
{
    public class CrossCorrFinished
    {
        public CrossCorrFinished(ExtractionType extraction_type, int cycle_size)
        {
            _is_all_scans_extraction_type = extraction_type == ExtractionType.AllScans;
            _cycle_size = cycle_size;
        }

        public bool IsReady(AlignmentScanDefinition current_sd, int num_accumulated)
        {
            if (!_is_all_scans_extraction_type)
                return num_accumulated == _cycle_size;
            if (!_has_initialized_lower)
            {
                _lower_sd = current_sd;
                _has_initialized_lower = true;
            }
            // A drop in precursor m/z marks a new cycle, so the definition seen just before it is
            // the cycle's top. Example: 400, 500, 600, 400 fixes 600, and the next 600 returns
            // true.
            if (_has_initialized_most_recent &&
               current_sd.PrecursorMz < _most_recent_sd.PrecursorMz)
            {
                _upper_sd = _most_recent_sd;
                _has_initialized_upper = true;
            }
            _most_recent_sd = current_sd;
            _has_initialized_most_recent = true;
            return _has_initialized_upper && current_sd == _upper_sd;
        }
        private bool _has_initialized_lower = false;
        private AlignmentScanDefinition _lower_sd;
        private bool _has_initialized_upper = false;
        private AlignmentScanDefinition _upper_sd;
        private bool _has_initialized_most_recent = false;
        private AlignmentScanDefinition _most_recent_sd;
        private bool _is_all_scans_extraction_type;
        private int _cycle_size;
    }
}
