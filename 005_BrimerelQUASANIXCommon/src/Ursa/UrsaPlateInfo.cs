/*
 * Describes a plate: its ID, its type, two barcodes (sides A and B) and the strip IDs that belong
 * to each side, and answers matching questions about it. Barcode checks go through IsBarcodeAValid
 * and IsBarcodeBValid, so a blank barcode never matches, and side B counts only on Sample plates.
 * Comparisons use Are2BarcodesEqual, which ignores hyphens and letter case. Equals compares the
 * ID, the type, the blank-normalized barcodes and both strip lists in order, and the == and !=
 * operators delegate to it. GetPlateIDBarcodeString builds the display text for both ID-barcode
 * string methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Utils;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Plate information that is relevant for the QUASANIX
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaPlateInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UrsaPlateInfo()
		{
			ID = PlateId.Empty;
			PlateType = UrsaPlateType.Sample;
			BarcodeA = string.Empty;
			BarcodeB = string.Empty;
			// Each side starts with one StripId.Empty entry, so GetBarcode(StripId.Empty) resolves
			// to side A.
			StripIDsA = new List<StripId>() { StripId.Empty };
			StripIDsB = new List<StripId>() { StripId.Empty };
		}

        #region Properties

        /// <summary>
        /// Properties
        /// </summary>
        [DataMember]
        public PlateId ID { get; set; }
        [DataMember]
        public UrsaPlateType PlateType { get; set; }
        [DataMember]
        public string BarcodeA { get; set; }
        [DataMember]
        public string BarcodeB { get; set; }

        [DataMember]
        public List<StripId> StripIDsA { get; set; }
        [DataMember]
        public List<StripId> StripIDsB { get; set; }
        #endregion

        public bool IsBarcodeAValid { get { return !string.IsNullOrWhiteSpace(BarcodeA); } }
		
        /// <summary>
        /// On Calibration or Optimization plates side B is never valid, even when BarcodeB holds
        /// text.
        /// </summary>
        public bool IsBarcodeBValid { get { return ((PlateType == UrsaPlateType.Sample) && !string.IsNullOrWhiteSpace(BarcodeB)); } }

		public bool IsPlateValid { get { return IsBarcodeAValid || IsBarcodeBValid; } }

		/// <summary>
		/// Maps null or whitespace to an empty string, so Equals treats null, "" and "  " as the
		/// same barcode.
		/// </summary>
		private string GetBarcodeA()
		{
			if (string.IsNullOrWhiteSpace(BarcodeA))
			{
				return string.Empty;
			}
			else
			{
				return BarcodeA;
			}
		}

		private string GetBarcodeB()
		{
			if (string.IsNullOrWhiteSpace(BarcodeB))
			{
				return string.Empty;
			}
			else
			{
				return BarcodeB;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj != null)
			{
				UrsaPlateInfo p = obj as UrsaPlateInfo;
				// The cast to object keeps the null test from calling the overloaded == operator.
				if ((object)p != null)
				{
					return this.ID == p.ID &&
						this.PlateType == p.PlateType &&
						GetBarcodeA() == p.GetBarcodeA() &&
						GetBarcodeB() == p.GetBarcodeB() &&
						this.StripIDsEqual(p);
				}
			}

			return false;
		}

		public static bool operator ==(UrsaPlateInfo first, UrsaPlateInfo second)
		{
			// Two nulls are equal; a null and a non-null are not.
			return (object)first != null ? first.Equals(second) : (object)second == null;
		}

		public static bool operator !=(UrsaPlateInfo first, UrsaPlateInfo second)
		{
			return !(first == second);
		}

		public override int GetHashCode()
		{
			// Hashes only the barcodes and ID, all fields Equals also compares, so equal plates
			// get equal hashes.
			return (GetBarcodeA() + GetBarcodeB() + ID.ToString()).GetHashCode();
		}

		private bool StripIDsEqual(UrsaPlateInfo pi)
		{
			return StripIDsEqual(this.StripIDsA, pi.StripIDsA) &&
						 StripIDsEqual(this.StripIDsB, pi.StripIDsB);
		}

		/// <summary>
		/// Both lists must be non-null; order matters, so [S1, S2] and [S2, S1] differ.
		/// </summary>
		private static bool StripIDsEqual(List<StripId> one, List<StripId> two)
		{
			if (one.Count != two.Count)
				return false;

			for (int i = 0; i < one.Count; i++)
			{
				if (one[i] != two[i])
					return false;
			}

			return true;
		}

		public bool IsBarcodeEqual(string barcode)
		{
			if (this.IsBarcodeAValid)
			{
				if (Are2BarcodesEqual(this.BarcodeA, barcode))
					return true;
			}
			if (this.IsBarcodeBValid)
			{
				if (Are2BarcodesEqual(this.BarcodeB, barcode))
					return true;
			}

			return false;
		}

		/// <summary>
		/// A plate whose own ID is Empty matches nothing, not even PlateId.Empty.
		/// </summary>
		public bool IsPlateIDEqual(PlateId pID)
		{
			if (ID != PlateId.Empty)
				return ID == pID;

			return false;
		}

		/// <summary>
		/// Side A is checked first; when the barcode matches a side, only that side's strip list
		/// decides the result.
		/// </summary>
		public bool IsBarcodeStripCombinationValid(string barcode, StripId sID)
		{
			if (this.IsBarcodeAValid)
			{
				if (Are2BarcodesEqual(this.BarcodeA, barcode))
					return this.StripIDsA.Contains(sID);
			}
			if (this.IsBarcodeBValid)
			{
				if (Are2BarcodesEqual(this.BarcodeB, barcode))
					return this.StripIDsB.Contains(sID);
			}

			return false;
		}

		public static bool Are2BarcodesEqual(string barcode1, string barcode2)
		{
			if (!String.IsNullOrWhiteSpace(barcode1)
				&& !String.IsNullOrWhiteSpace(barcode2))
			{
				// Example: "ab-12" and "AB12" both become "ab12" and match. Two blank barcodes
				// never match.
				return barcode1.Replace("-", "").ToLower() == barcode2.Replace("-", "").ToLower();
			}

			return false;
		}

		/// <summary>
		/// A strip that appears in both lists resolves to barcode A.
		/// </summary>
		public string GetBarcode(StripId stripID)
		{
			if (StripIDsA.Contains(stripID))
			{
				return this.GetBarcodeA();
			}
			else if (StripIDsB.Contains(stripID))
			{
				return this.GetBarcodeB();
			}

			return string.Empty;
		}

		public string GetIDBarcodeStripString(StripId stripID)
		{
			return GetPlateIDBarcodeString(ID, PlateType, GetBarcode(stripID)) + ":" + stripID.ToString();
		}

		public string GetIDBarcodeString(UrsaPlateSide plateSide)
		{
			string theBarcode = string.Empty;
			switch (plateSide)
			{
				case UrsaPlateSide.SideA:
					theBarcode = this.BarcodeA;
					break;

				case UrsaPlateSide.SideB:
					theBarcode = this.BarcodeB;
					break;

				// An unknown side uses an empty barcode, so the result is the plate ID text alone.
				case UrsaPlateSide.Unknown:
				default:
					theBarcode = string.Empty;
					break;
			}

			return GetPlateIDBarcodeString(ID, PlateType, theBarcode);
		}

		public static string GetPlateIDBarcodeString(PlateId id, UrsaPlateType plateType, string barcode)
		{
			string plateIDString = EnumConverterUtil.GetEnumDescription(id);

            // With an Empty ID, a non-blank barcode is returned by itself; otherwise the
            // description of Empty is returned.
            if ((PlateId.Empty == id) && !string.IsNullOrWhiteSpace(barcode))
            {
                return barcode;
            }
            else if (PlateId.Empty == id)
			{
				return plateIDString;
			}
			else
			{
				if (UrsaPlateType.Calibration == plateType)
				{
					// Replaces every 'P' in the ID description; with barcode "X1" the result is
					// that text followed by " (X1)".
					plateIDString = plateIDString.Replace('P', 'C');
				}
				if (UrsaPlateType.Optimization == plateType)
				{
					plateIDString = plateIDString.Replace('P', 'O');
				}
				if (string.IsNullOrWhiteSpace(barcode))
				{
					return plateIDString;
				}
				else
				{
					return plateIDString + " (" + barcode + ")";
				}
			}
		}
	}

	[Serializable]
	[DataContract]
	public partial class UrsaLoadPlateCmdData : QUASANIXCommandData
	{
        [DataMember]
		public PlateId PlateId { get; set; }
        /// <summary>
        /// Nullable, so a command can leave the plate type unspecified.
        /// </summary>
        [DataMember]
		public UrsaPlateType? PlateType { get; set; }
        [DataMember]
		public string Barcode { get; set; }
        [DataMember]
		public StripId StripId { get; set; }
		//set these settings during ursa load plate
		[DataMember]
		public UrsaSolventSettings Settings { get; set; }

		//after ursa load plate set the solvent voltages
		[DataMember]
		public bool SetVoltageAfterLoad { get; set; }

		//after ursa load plate set the current solvent settings as new default settings
		[DataMember]
		public bool SaveSolventSettings { get; set; }
	}

	//readbarcodes has no params
	[Serializable]
	[DataContract]
	public partial class UrsaReadBarcodesCmdData : QUASANIXCommandData
	{
	}
}
