#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JetBrains.Annotations;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Class for QUASANIX licenses.
    /// </summary>
    [Serializable]
    public class QUASANIXLicense
    {
        /// <summary>
        /// Gets or sets (for serialization only) Available for Backwards Compatibility only.
        /// Licenses should be stored in <see cref="License"/>.
        /// </summary>
        /// <value>The license.</value>
        [XmlText]
        public string LicenseText
        {
            get { return null; }
            // LicenseText is for Backwards Compatibility for QUASANIX 1.4 and earlier. The
            // serializer sets it after construction, so its text is moved into the License list
            // here and not written out again; in 3.0 and later builds only the List License is
            // stored in the sysinfo.xml.
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of licenses.
        /// </summary>
        /// <value>The list.</value>
        [XmlElement]
        [NotNull]
        public List<string> License { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QUASANIXLicense"/> class.
        /// </summary>
        public QUASANIXLicense()
        {
            License = new List<string>();
        }

        /// <summary>
        /// Adds the specified license to the list of licenses.
        /// </summary>
        /// <param name="licenseText">The license text.</param>
        public void Add(string licenseText)
        {
            // The license is trimmed both before the check and when stored, so " ABC " and "ABC"
            // count as duplicates; a null argument throws.
            if (!License.Contains(licenseText.Trim()))
            {
                License.Add(licenseText.Trim());
            }
        }

        /// <summary>
        /// Removes the specified license from the list of licenses.
        /// </summary>
        /// <param name="license">The license.</param>
        public void Remove(string license)
        {
            // The match is exact after trimming and case-sensitive; a license that is not in the
            // list is ignored.
            if (License.Contains(license.Trim()))
            {
                License.Remove(license.Trim());
            }
        }

        /// <summary>
        /// Determines whether the listed licenses contains the specified licence text.
        /// </summary>
        /// <param name="licenseText">The license text.</param>
        /// <returns>true if the license is in the list, otherwise false.</returns>
        public bool HasLicenseFile(string licenseText)
        {
            // The null check on License protects this method only; Add, Remove and Clear assume
            // the list exists, which can fail if a caller sets License to null.
            return License != null && License.Contains(licenseText.Trim());
        }

        /// <summary>
        /// Clears this instance of all licenses.
        /// </summary>
        public void Clear()
        {
            License.Clear();
        }
    }
}
