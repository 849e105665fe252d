/*
 * Turns one scan of an open raw-file reader into a FlatBuffers MSScan. GetTrailerExtraIndices runs
 * first, once per reader, to find where the needed trailer-extra fields sit. Its result is then
 * passed to GetMSScanForScanNumber for each scan. That method gathers peaks, statistics, the scan
 * event and the scan filter for the scan number. It writes every vector into one builder before
 * the tables that point at them and returns a view over the finished buffer. Precursor fields are
 * read from the reader only when the scan is not MS1.
 */
using System;
using System.Linq;
using Google.FlatBuffers;
using BrimerelFisher.CommonCore.Data;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.FilterEnums;
using BrimerelFisher.CommonCore.Data.Interfaces;
using Brimerel.QUASANIX.Glutamate;
using ActivationType = Brimerel.QUASANIX.Glutamate.ActivationType;
using MSOrderType = Brimerel.QUASANIX.Glutamate.MSOrderType;
using Range = BrimerelFisher.CommonCore.Data.Business.Range;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{    
    public static class RawFileToMSScanConversion
    {
        /// <summary>
        /// Sadly, you have to manually select offset indices of the info you need using the strings inside relevant to the info you need
        /// These indices are not guaranteed to not change. 
        /// </summary>
        public static TrailerExtraConstants GetTrailerExtraIndices(IRawDataPlus reader)
        {
            // Labels are taken from scan 1 alone, and the indices found are reused for every scan,
            // so they hold only while all scans share that label layout.
            LogEntry trailer_labels = reader.GetTrailerExtraInformation(1);
            TrailerExtraConstants trailer_data = new TrailerExtraConstants();
            for (int i = 0; i < trailer_labels.Labels.Length; ++i)
            {
                string l = trailer_labels.Labels[i];
                // Matching is by substring except for injection time, which needs the whole label.
                // Each label sets at most one index: the first test it passes. A later label
                // passing the same test overwrites the earlier index, and labels matching no test
                // leave that index at whatever TrailerExtraConstants starts with.
                if (l.Contains("Monoisotopic M/Z:"))
                    trailer_data.PrecursorMzIndex = i;
                else if (l.Contains("Charge State:"))
                    trailer_data.PrecursorZIndex = i;
                else if (l.Contains("Elapsed Scan Time (sec):"))
                    trailer_data.ElapsedTimeIndex = i;
                else if (l.Equals("Ion Injection Time (ms):"))
                    trailer_data.InjectionTimeIndex = i;
                else if (l.Contains("MS2 Isolation Offset"))
                    trailer_data.IsolationOffsetIndex = i;
                else if (l.Contains("HCD Energy:") || l.Contains("CID Energy:"))
                    trailer_data.ActivationEnergyIndex = i;
            }

            return trailer_data;
        }

        /// <summary>
        /// Packages scan data into a flatbuffer MSScan
        /// </summary>
        public static MSScan GetMSScanForScanNumber(IRawDataPlus reader, TrailerExtraConstants trailer_data, int scan_number)
        {
            ScanStatistics scan_stats = reader.GetScanStatsForScanNumber(scan_number);
            // Masses and intensities come from the segmented scan; the centroid stream fetched
            // next supplies only the resolutions.
            var scan = reader.GetSegmentedScanFromScanNumber(scan_number, scan_stats).ToSimpleScan();
            var centroid_scans = reader.GetCentroidStream(scan_number, false);

            float[] mz = scan.Masses.Select(p => (float)p).ToArray();
            float[] intensities = scan.Intensities.Select(p => (float)p).ToArray();

            float[] resolutions = null;
            // With no resolutions the vector is never built, and an empty offset is passed in its
            // place so the field stays unset.
            if (centroid_scans.Resolutions != null)
            {
                resolutions = centroid_scans.Resolutions.Select(r => (float)r).ToArray();
            }

            IScanEvent scan_event = reader.GetScanEventForScanNumber(scan_number);

            IScanFilter scan_filter = reader.GetFilterForScanNumber(scan_number);

            // 1024 bytes is only the starting size; the builder grows as vectors are added.
            FlatBufferBuilder builder = new FlatBufferBuilder(1024);

            // FlatBuffers needs each vector written before the table that refers to it, so all
            // vectors are created ahead of CreateSpectrum and CreateMSScan.
            VectorOffset mz_offset = Spectrum.CreateMzsVectorBlock(builder, mz);

            VectorOffset intensity_offset = Spectrum.CreateIntensitiesVectorBlock(builder, intensities);

            VectorOffset resolution_offset = resolutions == null ? new VectorOffset() : Spectrum.CreateResolutionsVectorBlock(builder, resolutions);

            // Only the filter's first mass range is recorded as the spectrum's low and high
            // limits.
            Range range = scan_filter.GetMassRange(0);
            Offset<Spectrum> spectrum_offsets = Spectrum.CreateSpectrum(builder, mz_offset, intensity_offset,
                                                       resolution_offset, new VectorOffset(),
                                                       GlutamateToBrimerelUtilities.ConvertToGlutamatePolarity(scan_filter.Polarity),
                                                       (float)scan_stats.TIC,
                                                       (float)scan_stats.BasePeakIntensity,
                                                       (float)scan_stats.BasePeakMass,
                                                       (float)range.Low,
                                                       (float)range.High);

            MSOrderType msorder = GlutamateToBrimerelUtilities.ConvertToGlutamateMSOrderType(scan_event.MSOrder);

            // An MS1 scan stores these single-zero arrays for precursor m/z, charge, isolation
            // width and activation energy, and keeps CAD_HCD as its activation type.
            float[] precursor = new float[1] { 0 };

            short[] charge_state = new short[1] { 0 };

            float[] isolation = new float[1] { 0 };

            float[] activation_value = new float[1] { 0 };

            ActivationType type = ActivationType.CAD_HCD;

            if (msorder != MSOrderType.MS1)
            {
                // Index 0 reads only the first precursor stage of the filter.
                precursor = new float[1] { (float)scan_filter.GetMass(0) };

                // The trailer value is parsed through its text, so a value that is not an integer
                // within short range throws here.
                short charge = Int16.Parse(reader.GetTrailerExtraValue(scan_number, trailer_data.PrecursorZIndex).ToString());
                charge_state = new short[1] { charge };

                isolation = new float[1] { (float)scan_filter.GetIsolationWidth(0) };

                activation_value = new float[1] { (float)scan_filter.GetEnergy(0) };

                type = GlutamateToBrimerelUtilities.ConvertToGlutamateActivationType(scan_filter.GetActivation(0));
            }


            VectorOffset precursor_offset = MSScan.CreatePrecursorMzVector(builder, precursor);

            VectorOffset charge_state_offset = MSScan.CreatePrecursorZVector(builder, charge_state);

            VectorOffset isolation_offset = MSScan.CreateIsolationMzVector(builder, isolation);

            VectorOffset activation_offset = MSScan.CreateActivationValueVector(builder, activation_value);

            // StartTime is scaled by 60, so 2.5 is stored as 150.0. Injection time is read at the
            // index from GetTrailerExtraIndices for every scan, MS1 included.
            var offsets = MSScan.CreateMSScan(builder, spectrum_offsets, (UInt32)scan_number,
                          (float)scan_stats.StartTime * 60,
                          GlutamateToBrimerelUtilities.ConvertToGlutamateAnalyzer(scan_event.MassAnalyzer),
                          scan_stats.IsCentroidScan ? MZDataDype.Centroid : MZDataDype.Profile,
                          (byte)1,
                          0,
                          Convert.ToSingle(reader.GetTrailerExtraValue(scan_number, trailer_data.InjectionTimeIndex)),
                          0,
                          precursor_offset,
                          charge_state_offset,
                          new VectorOffset(),
                          isolation_offset,
                          activation_offset,
                          type,
                          ActivationMode.Beam,
                          msorder,
                          0, // not always supplied
                          new VectorOffset(),
                          new VectorOffset(), // will be for tandem ms
                          new VectorOffset(),
                          new VectorOffset(),
                          new VectorOffset(),
                          new VectorOffset(),
                          0); // will be for tandem ms

            // Finish has to follow every other build step; the returned MSScan is a root view over
            // the builder's DataBuffer.
            builder.Finish(offsets.Value);
            return MSScan.GetRootAsMSScan(builder.DataBuffer);
        }
    }
}
