/*
 * Turns a stream of raw spectra at irregular retention times into spectra on a uniform time grid,
 * where grid index k stands for k times delta_time_sec. PushSpectrum stores the raw scan and finds
 * the grid indices inside the raw time span that are not yet interpolated. Once at least
 * chunk_size of them are pending, it interpolates each one between raw scans and hands them to an
 * InterpolatedSpectrumCache. After each batch the cache is trimmed to chunk_size entries and the
 * raw queues to their last scan, which becomes the left bracket for the next batch. GetValidCache
 * returns a copy only while a full chunk is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class InterpolatedSpectrumCacheManager : ISpectrumCacheManager<InterpolatedSpectrum>
    {
        float _delta_time_sec;
        int _chunk_size;

        public int Capacity { get { return _chunk_size; } }

        InterpolatedSpectrumCache _interpolated_spectrum_cache;

        Queue<float> _raw_rt_sec_queue = new Queue<float>();
        Queue<float[]> _raw_spectrum_queue = new Queue<float[]>();

        /// <summary>
        /// Spectrum length, fixed by the first raw scan; -1 marks that no scan has arrived and the
        /// cache has not been created yet.
        /// </summary>
        int _size_spectra = -1;

        public InterpolatedSpectrumCacheManager(float delta_time_sec, int chunk_size)
        {
            if (delta_time_sec <= 0.0f)
            {
                throw new ApplicationException(
                    string.Format("Delta time sec {0} cannot be <= 0.0", delta_time_sec));
            }

            if (chunk_size <= 0)
            {
                throw new ApplicationException(
                    string.Format(
                        "Chunk size {0} cannot be <= 0", chunk_size));
            }

            _delta_time_sec = delta_time_sec;

            _chunk_size = chunk_size;
        }

        void AddRawScan(float rt_sec, float[] spectrum)
        {
            // The first scan fixes the length that every later scan must match, and creates the
            // cache with it.
            if (_size_spectra <= 0)
            {
                _size_spectra = spectrum.Length;
                _interpolated_spectrum_cache =
                        new InterpolatedSpectrumCache(_chunk_size, _size_spectra);
            }

           
            if (spectrum.Length != _size_spectra)
            {
                throw new System.ArgumentException(
                        string.Format("Size of input spectrum {0} != expected size {1}",
                            spectrum.Length,
                            _size_spectra));
            }

            // Retention times must not decrease; an equal time is accepted.
            if (_raw_rt_sec_queue.Count > 0 &&
                rt_sec < this.RTLastSec)
            {
                throw new System.ArgumentException(
                            string.Format("RT {0} is < last RT {1}",
                                rt_sec,
                                this.RTLastSec));
            }

            _raw_rt_sec_queue.Enqueue((float)rt_sec);
            _raw_spectrum_queue.Enqueue(spectrum);
        }

        /// <summary>
        /// LINQ Last and First throw on an empty queue; GetActiveIndices checks the count before
        /// reading them.
        /// </summary>
        public float RTLastSec
        {
            get
            {
                return _raw_rt_sec_queue.Last();
            }
        }

        public float RTFirstSec
        {
            get { return _raw_rt_sec_queue.First(); }
        }

        HashSet<int> GetActiveIndices()
        {
            if (_raw_rt_sec_queue.Count == 0)
            {
                return null;
            }

            // Example: delta 0.5, chunk 4, raw times 0.2 to 3.1. The last index (int)6.2 is 6, and
            // the first is max((int)0.4 = 0, 6-4+1 = 3) = 3, giving {3, 4, 5, 6}; the window never
            // holds more than chunk_size indices.
            int last_rt_index = (int)(RTLastSec / _delta_time_sec);
            int first_rt_index = Math.Max((int)(RTFirstSec / _delta_time_sec),
                                          last_rt_index - _chunk_size + 1);

            HashSet<int> active_indices = new HashSet<int>();
            for (int rt_index = first_rt_index; rt_index <= last_rt_index; rt_index++)
            {
                float rt_sec = rt_index * _delta_time_sec;
                // Truncation can put the first index before the first raw time. For example, raw
                // 0.7 and 1.2 at delta 0.5 give index 1 at 0.5, which this test drops, leaving
                // {2}.
                if (rt_sec >= this.RTFirstSec)
                {
                    active_indices.Add(rt_index);
                }
            }

            return active_indices;
        }

        /// <summary>
        /// Scans are added before trimming, and only the last raw scan is kept, so a later grid
        /// point can still be bracketed by it and the next raw scan.
        /// </summary>
        void UpdateCaches(List<InterpolatedSpectrum> new_scans)
        {
            _interpolated_spectrum_cache.AddScans(new_scans);

            _interpolated_spectrum_cache.TrimScans();

            QueueUtilities.TrimQueue(
                            _raw_rt_sec_queue,
                            1);

            QueueUtilities.TrimQueue(
                            _raw_spectrum_queue,
                            1);
        }

        /// <summary>
        /// One Interpolate1D built from the raw times serves every ion position, since the
        /// bracketing indices and weights depend only on rt.
        /// </summary>
        float[] InterpolateToTime(float rt)
        {
            float[] interpolated_spectrum = Accord.Math.Vector.Create<float>(_size_spectra, 0.0f);

            // Coordinates sit in the raw data structures
            Interpolate1D ip = new Interpolate1D(
                                        _raw_rt_sec_queue.ToArray(), rt);

            // At each point on the spectrum, vary ions through the raw spectrums
            // and interpolate the correct intensity at the grid positions in ProcessPoint
            for (int i_ion = 0; i_ion < _size_spectra; i_ion++)
            {
                // Collects one ion's intensity across all queued raw scans, in queue order, to
                // match the time array.
                float[] ion_intensities = new float[_raw_spectrum_queue.Count];
                for (int i = 0; i < _raw_spectrum_queue.Count; i++)
                {
                    ion_intensities[i] = _raw_spectrum_queue.ElementAt(i)[i_ion];
                }

                // Interpolate based on the points this object was constructed
                interpolated_spectrum[i_ion] = ip.ProcessPoint(ion_intensities);
            }

            return interpolated_spectrum;
        }

        void AddSpectrum(float raw_rt_sec, float[] raw_spectrum)
        {
            AddRawScan(raw_rt_sec, raw_spectrum);

            HashSet<int> active_grid_positions = GetActiveIndices();

            // Null only when no raw scan is queued, which cannot follow AddRawScan; otherwise the
            // pending set is reduced by the indices already cached.
            if (active_grid_positions != null)
            {
                // What grid scans still need to be done?
                active_grid_positions.ExceptWith(_interpolated_spectrum_cache.GridIndices);

                // We have a full chunk of scans once enough grid positions are pending
                if (active_grid_positions.Count >= _chunk_size)
                {
                    // Spectra are built in ascending grid order, so the cache queue stays ordered
                    // within a batch and GridLastRTSec reads the newest time.
                    List<InterpolatedSpectrum> new_scans = new List<InterpolatedSpectrum>();

                    int[] sorted_grid_positions = Accord.Math.Vector.Sorted(
                        (active_grid_positions.ToArray()));

                    foreach (int grid_index in sorted_grid_positions)
                    {
                        // Grid time is derived from the index, for example index 6 at delta 0.5 is
                        // 3.0.
                        float grid_time_sec =
                            (float)(grid_index) * _delta_time_sec;

                        float[] interpolated_spectrum = InterpolateToTime(grid_time_sec);

                        new_scans.Add(new InterpolatedSpectrum(grid_index, grid_time_sec, interpolated_spectrum));
                    }

                    UpdateCaches(new_scans);
                }
            }
        }

        /// <summary>
        /// Precondition: at least one spectrum has been pushed, since the cache is created then.
        /// Returns null until the cache holds chunk_size spectra, otherwise a new list in queue
        /// order.
        /// </summary>
        public List<InterpolatedSpectrum> GetValidCache()
        {
            if (_interpolated_spectrum_cache.InterpolatedScans.Count < _chunk_size)
            {
                return null;
            }

            return _interpolated_spectrum_cache.
                        InterpolatedScans.ToList();
        }

        /// <summary>
        /// Builds a full copy on each read, and is 0 until a chunk is complete.
        /// </summary>
        public int CurrentSize
        {
            get
            {
                List<InterpolatedSpectrum> results = GetValidCache();

                return results == null ? 0 : results.Count;
            }
        }

        /// <summary>
        /// -1.0 signals that no full chunk is available yet.
        /// </summary>
        public float GridLastRTSec
        {
            get
            {
                List<InterpolatedSpectrum> results = GetValidCache();

                if (results == null)
                {
                    return -1.0f;
                }

                return results.Last().GridTimeSec;
            }
        }

        public float GridFirstRTSec
        {
            get
            {
                List<InterpolatedSpectrum> results = GetValidCache();

                if (results == null)
                {
                    return -1.0f;
                }

                return results.First().GridTimeSec;
            }
        }

        /// <summary>
        /// Returns null until a full chunk exists; after that, the result reflects the latest batch
        /// even when this push produced no new grid spectra.
        /// </summary>
        public List<InterpolatedSpectrum> PushSpectrum(
            float raw_rt_sec, float[] raw_spectrum)
        {
            AddSpectrum(raw_rt_sec, raw_spectrum);

            return GetValidCache();
        }
    }
}
