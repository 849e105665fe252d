/*
 * Converts a raw acquisition file into an .rtbin file and returns an exit code. Run validates the
 * command options, builds scan-definition conversion parameters and control parameters from them,
 * and extracts control data from the input. It optionally combines DIA acquisitions by isolation
 * width, then serializes the result to the output path. It returns 0 on success and 1 on any
 * exception. ProcessRTBin is a separate path: it loads ControlDataAndParams from a file and
 * converts its scan definitions. When no Haar summarization is set and a mass range is given, it
 * resamples every time column onto a regular mass axis.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;
using RetentionTimeAlignment;
using System;
using Brimerel.QUASANIX.Glutamate;
using System.IO;
using System.Collections.Generic;
using Accord.Math;
using BrimerelFisher.CommonCore.Data.Interfaces;

namespace RTAlignConsoleApp
{
    /// <summary>
    /// Performs data conversion from .raw => .rtbin file format
    /// </summary>
    public static class ConvertRTBin
    {
        /// <summary>
        /// Checks that the provided convert options are valid
        /// </summary>
        /// <param name="options"></param>
        /// <exception cref="ArgumentException"></exception>
        private static void ValidateOptions(ConvertOptions options)
        {
            // The extension is checked before existence, so an empty or misnamed path fails here
            // with the extension message. The comparison ignores case, so ".RAW" is accepted.
            if (!Path.GetExtension(options.InputFile).Equals(".raw", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Input file must have raw extension");
            }

            if (options.InputFile == string.Empty || !File.Exists(options.InputFile))
            {
                throw new ArgumentException($"Invalid file argument { options.InputFile }");
            }

            // Only the file name part is checked against Path.GetInvalidFileNameChars, which
            // include the directory separators, so an output path may contain a folder.
            if (options.OutputFile == string.Empty || Path.GetFileName(options.OutputFile).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException($"Illegal output file name { options.OutputFile }");
            }

            // Unlike the input check, this comparison is case-sensitive, so an output named
            // "x.RTBIN" is rejected. It runs after the name check, so an empty output path gets
            // the illegal-name message instead.
            if (Path.GetExtension(options.OutputFile) != ".rtbin")
            {
                throw new ArgumentException("Output file must have rtbin extension");
            }

            // Negative values skip this check and reach the enum cast in Run unchanged. A
            // non-negative value must name a defined MZAnalyzer member after the narrowing cast.
            if(options.MassAnalyzer >= 0 && !Enum.IsDefined(typeof(MZAnalyzer), (MZAnalyzer)(sbyte)options.MassAnalyzer))
            {
                throw new ArgumentException($"Invalid mass analyzer argument { options.MassAnalyzer }");
            }

            // The range is checked only when both ends are positive, and equal ends pass: 400–1200
            // passes, 1200–400 throws, and 0–400 skips the check.
            if(options.FirstMass > 0 && options.LastMass > 0 && options.FirstMass > options.LastMass)
            {
                throw new ArgumentException($"Invalid scan range { options.FirstMass } - { options.LastMass }, first mass must be less than last mass");
            }

            if(options.DeltaMZ < 0)
            {
                throw new ArgumentException($"Invalid DeltaMz { options.DeltaMZ }");
            }

            if(options.TestChunkSize <= 0)
            {
                throw new ArgumentException($"Invalid Chunk Size { options.TestChunkSize }");
            }

            if(options.HaarLevel < 0)
            {
                throw new ArgumentException($"Invalid Haar level { options.HaarLevel }");
            }

            // Accepts exactly 0, 1 and 3; 2 and anything outside 0–3 are rejected.
            if(options.ExtractionType < 0 || options.ExtractionType > 3 || options.ExtractionType == 2)
            {
                throw new ArgumentException("Valid extraction type options are 0:MS1-Only, 1:DIA, 3: All Periodic Scans");
            }
        }


        /// <summary>
        /// Handles mass range conversion after a ControlData is read from file
        /// </summary>
        /// <param name="options"></param>
        /// <param name="conversion_params"></param>
        /// <returns></returns>
        public static ControlDataAndParams ProcessRTBin(ConvertOptions options, ScanDefConversionParams conversion_params)
        {
            // Builds ControlDataAndParams from the input path, then rewrites its scan definitions
            // with the supplied conversion parameters before any mass-range work.
            ControlDataAndParams cd_and_params = new ControlDataAndParams(options.InputFile);
            cd_and_params = ControlDataConversion.ConvertScanDefinitions(cd_and_params, conversion_params);

            // HaarLevel == 0 ==> No Summarization ==> Need to flag 'change mass axis needed'
            // ConvertMassRange must know which spacing is correct
            if (cd_and_params.Params.HaarLevel == 0  && options.FirstMass > 0 && options.LastMass > 0)
            {
                Console.WriteLine("Converting Mass Range");
                // Gives the row count of the new matrix: the number of regular grid points from
                // FirstMass to LastMass at the extraction step. Every converted column must yield
                // exactly this many intensities for SetColumn to fit.
                int size = Regularize.ComputeRegularSpectrumSize((float)options.FirstMass, (float)options.LastMass, cd_and_params.Params.ExtractStepSizeDa);

                List<ControlData> converted_cd = new List<ControlData>();

                foreach (ControlData cd in cd_and_params.Data)
                {
                    float[,] new_intensities = Accord.Math.Matrix.Create<float>(size, cd.NumTimeCols);
                    RegularizedSpectrum reg_spec = null;
                    for (int tcol = 0; tcol < cd.NumTimeCols; tcol++)
                    {
                        // Each time column is resampled on its own. reg_spec keeps the last result
                        // so that its mass axis can label the whole matrix.
                        reg_spec = ControlDataConversion.ConvertMassRange(conversion_params, 
                            cd_and_params.Params,
                            new RegularizedSpectrum(cd.MZAxis, cd.Intensities.GetColumn(tcol)));
                        new_intensities.SetColumn(tcol, reg_spec.Intensities);
                    }

                    // The time axis and scan definition are carried over; only the masses and
                    // intensities change.
                    converted_cd.Add(new ControlData(reg_spec.Masses, cd.TimeAxisSec, new_intensities, cd.ScanDef));
                }

                cd_and_params.Data = converted_cd;
            }

            return cd_and_params;
        }


        /// <summary>
        /// Main function for running conversion process
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static int Run(ConvertOptions options)
        {
            try
            {
                ValidateOptions(options);

                // MassAnalyzer is cast straight to the enum, so a negative value that validation
                // let through is passed on as is.
                ScanDefConversionParams conversion_params = new ScanDefConversionParams((MZAnalyzer)options.MassAnalyzer, (float)options.FirstMass, (float)options.LastMass, -1.0f, (float)options.ActivationEnergy);

                // HaarType is always the default here; the options choose the level, step, period,
                // extraction type and minimum isolation width.
                ControlParams ctl_params = new ControlParams((float)options.DeltaMZ, (float)options.PeriodSec,
                    options.HaarLevel, HaarType.Default,
                    (ExtractionType)options.ExtractionType, (float)options.MinIsoWidth);

                ControlDataAndParams cd_and_params = ExtractData.ExtractControlDataForMode(options.InputFile,
                    ctl_params,
                    conversion_params,
                    options.ProgressReporter);

                // DIA acquisitions are combined only for a positive isolation width.
                // RoundPrecursorMz is passed as true for any value other than false.
                if (options.IsolationWidth > 0)
                {
                    cd_and_params = ControlDataConversion.CombineDIAAcquisitions(cd_and_params,
                        (float) options.IsolationWidth, options.RoundPrecursorMz != false);
                }

                cd_and_params.SerializeToBinary(options.OutputFile, null);
            }
            catch(Exception e)
            {
                // Every failure, validation included, prints the full exception with its stack
                // trace and yields exit code 1.
                Console.WriteLine(e.ToString());
                return 1;
            }

            return 0;
        }
    }
}
