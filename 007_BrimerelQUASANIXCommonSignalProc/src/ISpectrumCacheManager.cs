using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// A window of spectra pushed in retention-time order; GetValidCache gives null until the
    /// window holds Capacity spectra.
    /// </summary>
    public interface ISpectrumCacheManager<T>
    {
        int Capacity { get; }
        int CurrentSize { get; }
        float RTFirstSec { get; }
        float RTLastSec { get; }
        List<T> GetValidCache();
        List<T> PushSpectrum(float rt_sec, float[] spectrum);
    }
}
