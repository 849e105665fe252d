/*
 * Finds the heavy-isotope label of a peptide-like compound name by matching each residue pattern
 * in a shared static table, where each residue code maps to its mass shift and label text.
 * GetHeavyMod picks one label, GetHeavyName appends a label to the name, and HasMultipleMods
 * counts the labelable residues. All three return early (null, the unchanged name, or false) when
 * the precursor is not marked heavy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class AbsQuanModifier
    {
        public AbsQuanModifier() {
        }

        /// <summary>
        /// Collects every match of both patterns with its position and returns the label of the
        /// rightmost one. For "PEPTIDEKR", K matches at 7 and R at 8, so the R result wins. Returns
        /// null when nothing matches.
        /// </summary>
        public HeavyModResult GetHeavyMod(IPrecursorMod precursor) {
            if (!precursor.IsHeavyIsotope) { return null; }
            var mods = new List<Tuple<int, HeavyModResult>>();
            foreach (var aa_mod in HEAVY_AA_TO_OFFSET) {
                foreach (Match match in aa_mod.Key.Matches(precursor.CompoundName)) {
                    mods.Add(new Tuple<int, HeavyModResult>(match.Index, aa_mod.Value));
                }
            }
            if (mods.Count == 0) { return null; }
            return mods.OrderByDescending((x) => x.Item1).First().Item2;
        }

        /// <summary>
        /// Appends the label only when the name ends in a labelable residue, so "PEPTIDEK" becomes
        /// "PEPTIDEK[+8]". A name ending in anything else comes back unchanged.
        /// </summary>
        public string GetHeavyName(IPrecursorMod precursor) {
            string name = precursor.CompoundName;
            if (!precursor.IsHeavyIsotope) { return name; }
            foreach (var modifiers in HEAVY_AA_TO_OFFSET) {
                char mod_start = modifiers.Value.HeavyModAA;
                if (!string.IsNullOrEmpty(name) && name.Length > 0 && name.Last() == mod_start) {
                    return name + modifiers.Value.HeavyModStr;
                }
            }
            return name;
        }

        /// <summary>
        /// Counts every R and K character in the name regardless of position, so "PEPKR" gives 2
        /// and returns true.
        /// </summary>
        public bool HasMultipleMods(IPrecursorMod precursor) {
            if (!precursor.IsHeavyIsotope) { return false; }
            int num_mods = 0;
            foreach (var aa_mod in HEAVY_AA_TO_OFFSET) {
                num_mods += precursor.CompoundName.Count((x) => x == aa_mod.Value.HeavyModAA);
            }
            return num_mods > 1;
        }

        // Dictionary maps regular expression to modification mass and single char long modification key
        static private Dictionary<Regex, HeavyModResult> HEAVY_AA_TO_OFFSET = new Dictionary<Regex, HeavyModResult>(){
            { new Regex("R(?:\\[\\+10\\])?", RegexOptions.Compiled), new HeavyModResult(10.008269, "[+10]", 'R') },
            { new Regex("K(?:\\[\\+8\\])?", RegexOptions.Compiled), new HeavyModResult(8.014199, "[+8]", 'K') },
        };
    }

}
