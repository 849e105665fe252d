/*
 * Keeps a sliding window of spectra that all share one length and arrive in non-decreasing
 * retention time. Each PushSpectrum checks the spectrum, enqueues it and passes the queue and
 * Capacity to QueueUtilities.TrimQueue. It returns the window as a list, or null until the queue
 * holds at least Capacity spectra.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common;


namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class SimpleSpectrumCacheManager : ISpectrumCacheManager<SimpleSpectrum>
    {       
        /// <summary>
        /// Fixed-size spectra, sure is handy 
        /// </summary>
        private int _size_spectra = -1;

        private Queue<SimpleSpectrum> _spectra_queue;

        public int Capacity
        {
            get;
        }

        public SimpleSpectrumCacheManager(int capacity)
        {
            _spectra_queue = new Queue<SimpleSpectrum>();

            Capacity = capacity;
        }

        /// <summary>
        /// Cache must be full before returning a value
        /// If cache is not full, we are better off just running the enchilada
        /// slice by slice
        /// </summary>
        ///       
        public float RTLastSec { get { return _spectra_queue.Last().RTSec; } }
        /// <summary>
        /// Both ends throw when the queue is empty, as Enumerable.First and Last do on an empty
        /// sequence.
        /// </summary>
        public float RTFirstSec { get { return _spectra_queue.First().RTSec; } }

        public int CurrentSize { get { return _spectra_queue.Count; } }
        public List<SimpleSpectrum> GetValidCache()
        {
            if (CurrentSize < Capacity) return null;
            return _spectra_queue.ToList();
        }

        public List<SimpleSpectrum> PushSpectrum(float rt_sec, float[] spectrum)
        {
            // The first non-empty spectrum fixes the length for all later pushes; an empty first
            // spectrum leaves the size unset, so the next push sets it.
            if (_size_spectra <= 0) _size_spectra = spectrum.Length;
            
            if (spectrum.Length !=_size_spectra)
            {
                throw new ArgumentException(String.Format("Size of input spectrum {0} != expected size {1}", spectrum.Length, _size_spectra));
            }

            // Equal retention times pass and only a time below the newest one is rejected, so 12.0
            // after 12.5 throws.
            if (_spectra_queue.Count > 0 &&
                (rt_sec < RTLastSec))
            {
                throw new ArgumentException(String.Format("RT {0} is < last RT {1}", rt_sec, RTLastSec));
            }

            var simple_spectrum = new SimpleSpectrum { RTSec = rt_sec, Intensities = spectrum };
            _spectra_queue.Enqueue(simple_spectrum);

            QueueUtilities.TrimQueue(_spectra_queue, Capacity);

            return GetValidCache();
        }
    }
}
