/*
 * Holds a queue of interpolated spectra that grows through AddScans and is cut back to the newest
 * entries by TrimScans. AddScans rejects spectra of the wrong length and skips any whose grid
 * index is already queued. GridIndices and GridTimesSec are derived from the queue on demand, and
 * the dirty flags are set after additions and trims so the next read rebuilds them.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class InterpolatedSpectrumCache
    {
        int _test_chunk_size;
        int _spectrum_size;

        List<float> _times_sec = new List<float>();
        HashSet<int> _indices = new HashSet<int>();

        /// <summary>
        /// Both flags start dirty so the first read builds from the queue.
        /// </summary>
        bool _index_set_is_dirty = true;
        bool _rt_list_is_dirty = true;

        void SetFlagsToDirty()
        {
            _index_set_is_dirty = true;
            _rt_list_is_dirty = true;
        }

        public Queue<InterpolatedSpectrum> InterpolatedScans { get; set; }

        /// <summary>
        /// Drops entries from the front until at most _test_chunk_size spectra remain, so the
        /// newest ones survive.
        /// </summary>
        public void TrimScans()
        {
            QueueUtilities.TrimQueue(InterpolatedScans, _test_chunk_size);

            SetFlagsToDirty();
        }

        public List<float> GridTimesSec
        {
            get
            {
                // Rebuilt in queue order, oldest first.
                if (_rt_list_is_dirty)
                {
                    _rt_list_is_dirty = true;

                    _times_sec.Clear();

                    foreach (InterpolatedSpectrum interpolated_scan in InterpolatedScans)
                    {
                        _times_sec.Add(interpolated_scan.GridTimeSec);
                    }
                }

                return _times_sec;
            }
        }

        /// <summary>
        /// Returns the cache's own set instance rather than a copy, so a caller that modifies it
        /// changes what later reads return until the next rebuild.
        /// </summary>
        public HashSet<int> GridIndices
        {
            get
            {
                if (_index_set_is_dirty)
                {
                    _index_set_is_dirty = false;

                    _indices.Clear();

                    foreach (InterpolatedSpectrum interpolated_scan in InterpolatedScans)
                    {
                        _indices.Add(interpolated_scan.GridIndex);
                    }
                }

                return _indices;
            }
        }

        /// <summary>
        /// Each accepted scan is enqueued before the next is checked, so duplicates within the same
        /// batch are skipped too; the flags are reset only if something was added.
        /// </summary>
        public void AddScans(List<InterpolatedSpectrum> new_interpolated_scans)
        {
            bool has_new_one = false;

            foreach (InterpolatedSpectrum new_scan in new_interpolated_scans)
            {
                if (IsNewScan(new_scan))
                {
                    InterpolatedScans.Enqueue(new_scan);
                    has_new_one = true;
                }
            }

            if (has_new_one)
            {
                SetFlagsToDirty();
            }
        }

        bool IsNewScan(InterpolatedSpectrum possible_scan)
        {
            this.ValidateScan(possible_scan);

            foreach (var int_scan in InterpolatedScans)
            {
                // Uses the overloaded ==, so scans match on GridIndex even when their spectra
                // differ.
                if (int_scan == possible_scan)
                {
                    return false;
                }
            }

            return true;
        }

        void ValidateScan(InterpolatedSpectrum possible_scan)
        {
            if (possible_scan.Spectrum.Length != _spectrum_size)
            {
                throw new ArgumentException(
                    string.Format("Size of new scan {0} != expected size {1}",
                        possible_scan.Spectrum.Length,
                        _spectrum_size));
            }
        }

        public InterpolatedSpectrumCache(
            int test_chunk_size,
            int spectrum_size)
        {
            _test_chunk_size = test_chunk_size;
            _spectrum_size = spectrum_size;

            InterpolatedScans = new Queue<InterpolatedSpectrum>();

            SetFlagsToDirty();
        }

    }
}
