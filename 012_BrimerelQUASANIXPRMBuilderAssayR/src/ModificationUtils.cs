/*
 * Parses bracketed mass modifications out of peptide sequences, maps masses to known modification
 * types, and classifies fragment ion names. It also supplies the TMT reporter-ion label lists and
 * the default m/z ranges that depend on the refinement parameters. GetModsFromSequence calls
 * GetUnModifiedSequence first, which rejects unbalanced brackets before any modification is
 * parsed, and each Modification looks up its type in ModMassToType. The lookup tables are public
 * static mutable collections shared by all callers.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;
using System.Text.RegularExpressions;
using BrimerelFisher.CommonCore.Data;
using Brimerel.QUASANIX.Common.SignalProcessing;
using static Brimerel.QUASANIX.Common.SignalProcessing.InstTimeUtils;

#nullable enable

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement {
    public static class ModificationUtils {
        /// <summary>
        /// Bracket contents are read while they hold at most 20 characters; a 21st character stops
        /// reading and raises the length exception.
        /// </summary>
        private const int MAX_MOD_LEN = 20;
        // Abstract to allow for flexibility, not just TMT
        public enum ModType {
            Unknown,
            Carbamidomethyl,
            Oxidation,
            TMT6,
            TMTpro,
        }

        public enum FragmentType {
            Unknown,
            Reporter,
            Y,
            B
        }

        public class Modification {
            public int BIndex { get; }
            public int YIndex { get; }
            public string ModMassStr { get; }
            public double ModMass { get; }
            public ModType ModType { get; }
            public bool IsTMTType => ModificationUtils.TMTMods.Contains(ModType);
            public bool IsTMT6 => ModType == ModType.TMT6;
            public bool IsTMTPro => ModType == ModType.TMTpro;

            /// <summary>
            /// ModMass is parsed with a '.' decimal point on every system, and the type is found by
            /// exact double equality, so only masses written exactly as the keys below (e.g. "229.2") map to a
            /// known type.
            /// </summary>
            public Modification(int b_index, int y_index, string mod_mass_str) {
                BIndex = b_index;
                YIndex = y_index;
                ModMassStr = mod_mass_str;
                ModMass = double.Parse(mod_mass_str, System.Globalization.CultureInfo.InvariantCulture);
                if (ModificationUtils.ModMassToType.ContainsKey(ModMass)) {
                    ModType = ModificationUtils.ModMassToType[ModMass];
                }
                else {
                    ModType = ModType.Unknown;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the params have no TMT mods, and throws for a TMT type that
        /// is not a key, such as Unknown. A LinearTrap analyzer gets the low-resolution labels (6
        /// for TMT6, 10 for TMTpro), and any other analyzer gets the L/H split labels (11 and 18).
        /// The returned list is the dictionary's own instance, so changing it changes the table.
        /// </summary>
        public static List<string> GetTMTSpecialStrings(RefinementParams refinement_params) {
            var results = new List<string>();
            if (!refinement_params.HasTMTMods.Value) {
                return results;
            }
            var tmt_mod_type = refinement_params.TMTModType;
            var analyzer_type = refinement_params.GetAnalyzerType();
            var reporter_ion_dict = analyzer_type == AnalyzerType.LinearTrap ? TMTModToLowResSkylineSpecialString : TMTModToHighResSkylineSpecialString;
            if (!reporter_ion_dict.ContainsKey(tmt_mod_type)) {
                throw new ApplicationException($"Undefined TMT Modification {tmt_mod_type.ToString()}");
            }

            results = reporter_ion_dict[tmt_mod_type];
            return results;
        }

        /// <summary>
        /// Keeps only characters at bracket depth zero, so "AB[57]CD" gives "ABCD"; it throws if
        /// the depth is not zero at the end.
        /// </summary>
        public static string GetUnModifiedSequence(string seq) {
            var res = new StringBuilder();
            var depth = 0;
            foreach (var c in seq) {
                if (c == '[') {
                    depth++;
                }
                else if (c == ']') {
                    depth--;
                }
                else if (depth == 0) {
                    res.Append(c);
                }
            }
            if (depth != 0) {
                throw new ApplicationException("Unbalanced modification brackets in peptide sequence");
            }
            return res.ToString();
        }

        // We use half-open coordinates for sequence so if a peptide is AB[57]CD, then the modification refers to B and it's index is 0 to 2
        public static List<Modification> GetModsFromSequence(string seq) {
            var unmod_seq_len = GetUnModifiedSequence(seq).Length;
            var results = new List<Modification>();
            var unmod_index = 0;
            var index = 0;
            while (index < seq.Length) {
                var c = seq[index++];
                if (c != '[' && !char.IsLetter(c)) {
                    throw new ApplicationException($"Illegal modification character outside of [] brackets: {c}");
                }
                if (c == '[') {
                    var mod = new StringBuilder();
                    while (index < seq.Length && (c = seq[index++]) != ']' && mod.Length <= MAX_MOD_LEN) {
                        mod.Append(c);
                    }
                    if (index > seq.Length) {
                        throw new ApplicationException($"Index {index} is out of bounds {seq.Length} for sequence {seq}\nCheck that the modification ends in a ']'");
                    }
                    if (mod.Length > MAX_MOD_LEN) {
                        throw new ApplicationException($"Modification {mod.ToString()} with length {mod.Length} is longer than maximum {MAX_MOD_LEN}\nCheck that the modification ends in a ']'");
                    }
                    results.Add(new Modification(unmod_index, unmod_seq_len - unmod_index + 1, mod.ToString()));
                }
                else { // Letter, this is an amino acid
                    unmod_index += 1;
                }
            }
            return results;
        }

        /// <summary>
        /// Uses only the first character and is case-sensitive: "y7" gives Y, "Y7" gives Unknown,
        /// and any name starting with 'T' gives Reporter.
        /// </summary>
        public static FragmentType GetFragmentTypeFromString(string fragment_name) {
            var fragment_type = FragmentType.Unknown;
            if (string.IsNullOrEmpty(fragment_name)) {
                return fragment_type;
            }
            switch (fragment_name[0]) {
                case 'b': fragment_type = FragmentType.B; break;
                case 'y': fragment_type = FragmentType.Y; break;
                case 'T': fragment_type = FragmentType.Reporter; break;
                default: fragment_type = FragmentType.Unknown; break;
            }

            return fragment_type;
        }

        /// <summary>
        /// Returns -1 for Unknown or Reporter types or when the regex fails. Otherwise it parses
        /// group 1 of the match as an int, which throws if that group is not an integer.
        /// </summary>
        public static int GetFragmentIndex(Regex re, string fragment_name, FragmentType fragment_type) {
            var fragment_index = -1;
            if (fragment_type == FragmentType.Unknown || fragment_type == FragmentType.Reporter) {
                return fragment_index;
            }
            var fragment_match = re.Match(fragment_name);
            if (fragment_match.Success) {
                fragment_index = int.Parse(fragment_match.Groups[1].Value);
            }
            return fragment_index;
        }
        public static Dictionary<ModType, List<string>> TMTModToLowResSkylineSpecialString = new Dictionary<ModType, List<string>> {
            { ModType.TMT6, new List<string>{"TMT-126", "TMT-127L", "TMT-128L", "TMT-129L", "TMT-130L", "TMT-131L"}},
            { ModType.TMTpro, new List<string> { "TMT-126", "TMT-127L", "TMT-128L", "TMT-129L", "TMT-130L", "TMT-131L", "TMT-132L", "TMT-133L", "TMT-134L", "TMT-135" } }
        };
        public static Dictionary<ModType, List<string>> TMTModToHighResSkylineSpecialString = new Dictionary<ModType, List<string>> {
            { ModType.TMT6, new List<string>{"TMT-126", "TMT-127L","TMT-127H","TMT-128L","TMT-128H","TMT-129L","TMT-129H","TMT-130L","TMT-130H","TMT-131L","TMT-131H"}},
            { ModType.TMTpro, new List<string> { "TMT-126", "TMT-127L","TMT-127H","TMT-128L","TMT-128H","TMT-129L","TMT-129H","TMT-130L","TMT-130H","TMT-131L","TMT-131H", "TMT-132L", "TMT-132H", "TMT-133L", "TMT-133H", "TMT-134L", "TMT-134H", "TMT-135"}}
        };
        // Lookup TMT type based on Mass.
        public static Dictionary<double, ModType> ModMassToType = new Dictionary<double, ModType>{
            {229.200, ModType.TMT6},
            {458.300, ModType.TMT6},
            {286.200, ModType.TMT6},
            {245.200, ModType.TMT6},
            {304.200, ModType.TMTpro},
            {608.400, ModType.TMTpro},
            {361.200, ModType.TMTpro},
            {320.200, ModType.TMTpro},
            {57.000, ModType.Carbamidomethyl},
            {16.000, ModType.Oxidation}
        };
        public static HashSet<ModType> TMTMods = new HashSet<ModType> { ModType.TMT6, ModType.TMTpro };

        public class MassRange {
            public double FirstMass { get; }
            public double LastMass { get; }
            public MassRange(double first_mass, double last_mass) {
                this.FirstMass = first_mass;
                this.LastMass = last_mass;
            }
        }

        /// <summary>
        /// Default m/z range with TMT is 120 to 1420, and without it 200 to 1500.
        /// </summary>
        private static Dictionary<bool, MassRange> HasTMTModsToDefaultMassRange = new Dictionary<bool, MassRange> { { true, new MassRange(120.0, 1420.0) }, { false, new MassRange(200.0, 1500.0) } };
        private static MassRange _small_molecule_mass_range = new MassRange(30.0, 2000.0);
        private static MassRange GetMassRangeForTMTState(bool has_tmt) {
            return HasTMTModsToDefaultMassRange[has_tmt];
        }

        public static MassRange GetMassRangeForDocumentState(RefinementParams refinement_params) {
            // Molecule document mode always gets 30 to 2000, whatever the TMT setting; other modes
            // pick the range by HasTMTMods.
            return refinement_params.DocumentMode == DocumentMode.Molecule ? _small_molecule_mass_range : GetMassRangeForTMTState(refinement_params.HasTMTMods.Value);
        }
    }
}
