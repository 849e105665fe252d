/*
 * Collects the distinct full and zoom scan filters of a raw file as alignment scan definitions. It
 * sorts them into MS, DIA (MS2) and remaining-order sets, and every definition is also kept in one
 * combined set. AddFilter is the only place these sets grow, so any definition in MS, DIA or MS3
 * is also in All. The DIA set can then be grouped by isolation width, filtered by a width
 * threshold, and checked for evenly spaced precursors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrimerelFisher.CommonCore.Data.FilterEnums;
using BrimerelFisher.CommonCore.Data.Interfaces;

namespace RetentionTimeAlignment
{
   public class RawFileScanDefs
   {
      ControlParams _control_params;
      HashSet<AlignmentScanDefinition> _all_filters = new HashSet<AlignmentScanDefinition>();
      HashSet<AlignmentScanDefinition> _dia_filters = new HashSet<AlignmentScanDefinition>();
      HashSet<AlignmentScanDefinition> _ms_filters = new HashSet<AlignmentScanDefinition>();
      HashSet<AlignmentScanDefinition> _ms3_filters = new HashSet<AlignmentScanDefinition>();
      /// <summary>
      /// end_time_min is only stored and exposed through EndTimeMin; nothing else here reads it.
      /// </summary>
      public RawFileScanDefs(ControlParams control_params, double end_time_min)
      {
         _control_params = control_params;
         EndTimeMin = end_time_min;
      }
      public double EndTimeMin { get; }
      public HashSet<AlignmentScanDefinition> All { get { return _all_filters; } }
      public HashSet<AlignmentScanDefinition> DIA { get { return _dia_filters; } }
      public HashSet<AlignmentScanDefinition> MS { get { return _ms_filters; } }
      public HashSet<AlignmentScanDefinition> MS3 { get { return _ms3_filters; } }

      /// <summary>
      /// Returns false only when an equal definition is already in All; filters of any other scan
      /// mode are skipped but still report true. A new definition goes into All and into exactly
      /// one order set: Ms goes to MS, Ms2 goes to DIA, and every other order goes to MS3.
      /// </summary>
      public bool AddFilter(IScanFilter filter)
      {
         if (filter.ScanMode == ScanModeType.Full || filter.ScanMode == ScanModeType.Zoom)
         {
            var scan_def = new AlignmentScanDefinition(filter, _control_params);
            if (_all_filters.Contains(scan_def)) return false;

            _all_filters.Add(scan_def);

            if (filter.MSOrder == MSOrderType.Ms)
               _ms_filters.Add(scan_def);
            else if (filter.MSOrder == MSOrderType.Ms2)
               _dia_filters.Add(scan_def);
            else 
               _ms3_filters.Add(scan_def);
         }

         return true;
      }

      /// <summary>
      /// Keys are exact double isolation widths, so widths that differ in the last digit land in
      /// separate groups; each list keeps the DIA set's enumeration order.
      /// </summary>
      public Dictionary<double, List<AlignmentScanDefinition>> GetDIAFiltersByIsolationWidth()
      {
         var map = new Dictionary<double, List<AlignmentScanDefinition>>();
         foreach (var scan_def in DIA)
         {
            if (!map.ContainsKey(scan_def.IsolationWidth))
               map.Add(scan_def.IsolationWidth, new List<AlignmentScanDefinition>());
            map[scan_def.IsolationWidth].Add(scan_def);
         }
         return map;
      }

      /// <summary>
      /// Keeps a whole width group when the comparer accepts its width and the group's first
      /// definition reports MS2 order; the other members of the group are not checked.
      /// </summary>
      List<AlignmentScanDefinition> GetDIAScanDefsMinMaxIsoWidth(Func<double, bool> comparer)
      {
         var iso_map = GetDIAFiltersByIsolationWidth();
         var scan_defs = new List<AlignmentScanDefinition>();
         foreach (var element in iso_map)
         {
            if (comparer(element.Key) && element.Value.First().MSOrder == Brimerel.QUASANIX.Glutamate.MSOrderType.MS2)
               scan_defs.AddRange(element.Value);
         }
         return scan_defs;
      }

      public List<AlignmentScanDefinition> GetDIAScanDefsGreaterThan(double min_isolation_width)
      {
         // Inclusive: a width equal to min_isolation_width is kept.
         return GetDIAScanDefsMinMaxIsoWidth(x => x >= min_isolation_width);
      }

      public List<AlignmentScanDefinition> GetDIAScanDefsLessThan(double min_isolation_width)
      {
         return GetDIAScanDefsMinMaxIsoWidth(x => x <= min_isolation_width);
      }

      /// <summary>
      /// Sorts by precursor m/z and takes each neighbouring gap, scaled by ten and truncated to
      /// int, then accepts at most two distinct gap values. Example: precursors 400, 410 and 425
      /// give gaps 10 and 15, keys 100 and 150, so the result is true; adding 445 adds key 200 and
      /// gives false. A single definition has no gaps and returns true.
      /// </summary>
      public bool AreScanDefsSameSpaced(List<AlignmentScanDefinition> scan_defs)
      {
         if (scan_defs.Count == 0) return false;

         var sorted_scan_defs = scan_defs.OrderBy(x => x.PrecursorMz).ToList();
         var deltas = new float[sorted_scan_defs.Count - 1];
         for (int scan = 1; scan < sorted_scan_defs.Count; ++scan)
            deltas[scan - 1] = sorted_scan_defs[scan].PrecursorMz - sorted_scan_defs[scan - 1].PrecursorMz;

         var set = new HashSet<int>();
         foreach (var delta in deltas)
         {
            var val = (int)(delta * 10);     // not going be have more than 1 decimal rounded point place
            set.Add(val);
         }

         // This also returns true when the HashSet size is 1 because we can use the first (0.7) and second
         // filters (0.8, 0.9) when 0.7, 0.8, 0.9 are all part of the window. 
         return set.Count <= 2;
      }
   };
}
