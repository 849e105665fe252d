using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.FeatureSupport
{
    /// <summary>
    /// This file is used to determine if a feature is supported.
    /// The file is compared to the instrument information to verify
    /// checking the version is correct.
    /// </summary>
    public static class QUASANIXFeatureSupport
    {
        #region Fields

        /// <summary>
        /// Holds features listed as unsupported. The list is filled once in the static constructor
        /// and only read afterwards.
        /// </summary>
        private static List<QUASANIXFeature> _notSupportedFeatures;

        #endregion

        static QUASANIXFeatureSupport()
        {
            // The list is created before the try block, so if reading the file fails it stays
            // empty and every feature is then reported as supported.
            _notSupportedFeatures = new List<QUASANIXFeature>();
            try
            {
                // Any failure while reading the file, a missing root, or an error looking up the
                // instrument is caught below and only logged, so startup still continues.
                var doc = QUASANIXEncryption.ReadFileToXDocument(QUASANIXConfig.GetFeatureSupportFileName());
                // Takes the elements named after the instrument family. If none exist the later
                // queries yield nothing and no feature is excluded.
                var instrument = doc.Root.Elements(SysInfo.Instance.InstrumentFamilyName);
                // absence of these features will indicate that the feature is supported

                // Check for features which are not supported by this instrument family
                var noSupports = instrument.Elements("NoSupport").Elements()
                    .Select(elem => elem.Name.ToString());
                // Entries under the family-level NoSupport node apply to every model in that
                // family.
                foreach (string noSupport in noSupports)
                {
                    // Names that do not match a QUASANIXFeature value are skipped without a warning, so
                    // a misspelt entry silently leaves that feature enabled.
                    QUASANIXFeature? feature;
                    if (EnumConverterUtil.TryGetEnum(noSupport, out feature))
                    {
                        _notSupportedFeatures.Add(feature.GetValueOrDefault());
                    }
                }

                // Check for features which are not supported by this instrument model
                noSupports = instrument.Elements(SysInfo.Instance.InstModel).Elements("NoSupport").Elements()
                    .Select(elem => elem.Name.ToString());
                // Model-level entries are added on top of the family-level ones; a model cannot
                // re-enable a feature that its family excludes, and one feature listed at both
                // levels is simply stored twice.
                foreach (string noSupport in noSupports)
                {
                    QUASANIXFeature? feature;
                    if (EnumConverterUtil.TryGetEnum(noSupport, out feature))
                    {
                        _notSupportedFeatures.Add(feature.GetValueOrDefault());
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is only logged; the class still loads with whatever features were
                // added before the failure.
                Logger.LogError(ex, "Error reading FeatureSupport file");
            }
        }

        /// <summary>
        /// Determines whether the specified <paramref name="feature"/> is supported.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <returns><c>true</c> if the specified <paramref name="feature"/> is supported; otherwise, <c>false</c>.</returns>
        public static bool IsFeatureSupported(QUASANIXFeature feature)
        {
            // The lookup is a linear search, and a feature counts as supported unless it appears
            // in the list.
            return !_notSupportedFeatures.Contains(feature);
        }
    }
}
