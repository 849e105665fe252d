using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Brimerel.QUASANIX.PRMBuilder.Common;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// This class allows users to determine if a transition has TMT modifications.  The algorithm
    /// is relatively simple.  First it parses the fragment name for b or y since the location
    /// of the modification inside the parenthesis is dependent on the fragment type.  At 
    /// construction time the user can have this class call ModificationUtils.GetModsFromSequence 
    /// to get a list of all modifications by location and type.  This information is then available
    /// through the TMTModType property.  TransitionContainsTMT(string fragment_name), where fragment_name is from
    /// the CSV file, then determines whether the fragment ion index reaches the first TMT modification.  
    /// </summary>
    public class TMTTransitionChecker
    {
        /// <summary>
        /// The pattern captures the ion number after b or y. For example, "y7++" captures 7.
        /// </summary>
        Regex _re = new Regex("[by](\\d+)[+-]*", RegexOptions.Compiled);
        //the minimum tmt index for b
        int _min_tmt_b_index = -1;
        //the minimum tmt index for y
        int _min_tmt_y_index = -1;

        /// <summary>
        /// Constructor for TMTTransitionChecker.  It will populate the TMTModType member variable.
        /// </summary>
        /// <param name="compound_name"></param>
        public TMTTransitionChecker(string compound_name)
        {
            Initialize(ModificationUtils.GetModsFromSequence(compound_name));
        }

        /// <summary>
        /// Constructor for TMTTransitionChecker without any modifications.
        /// </summary>
        public TMTTransitionChecker()
        {

        }

        /// <summary>
        /// The type of modification as an enum, this can be used to reduce the number of modification
        /// information that should be output
        /// </summary>
        public ModificationUtils.ModType TMTModType { get; private set; }


        void Initialize(List<ModificationUtils.Modification> modifications)
        {
            // The lowest b index and the lowest y index of any TMT modification are tracked
            // separately. A value of 0 or less counts as unset and is replaced.
            foreach (var mod in modifications)
            {
                if (mod.IsTMTType)
                {
                    if (_min_tmt_b_index <= 0 || mod.BIndex < _min_tmt_b_index)
                    {
                        _min_tmt_b_index = mod.BIndex;
                    }
                }

                if (mod.IsTMTType)
                {
                    if (_min_tmt_y_index <= 0 || mod.YIndex < _min_tmt_y_index)
                    {
                        _min_tmt_y_index = mod.YIndex;
                    }
                }
            }

            if (modifications.Any(x => x.IsTMT6))
            {
                TMTModType = ModificationUtils.ModType.TMT6;
            }

            // This check runs after the TMT6 one, so TMTpro wins when a sequence has both kinds.
            if (modifications.Any(x => x.IsTMTPro))
            {
                TMTModType = ModificationUtils.ModType.TMTpro;
            }
        }

        /// <summary>
        /// Returns the TMT modification type if the b or y fragment ion contains a TMT modification,
        /// otherwise it returns Unknown
        /// </summary>
        /// <param name="fragment_name"></param>
        /// <returns></returns>
        public ModificationUtils.ModType TransitionContainsTMT(string fragment_name)
        {
            // Both b and y minimums must be set. The parameterless constructor leaves them at -1,
            // so every call returns Unknown.
            if (_min_tmt_b_index <= 0 || _min_tmt_y_index <= 0)
            {
                return ModificationUtils.ModType.Unknown;
            }

            ModificationUtils.FragmentType frag_index = ModificationUtils.GetFragmentTypeFromString(fragment_name);

            if (frag_index != ModificationUtils.FragmentType.B && frag_index != ModificationUtils.FragmentType.Y)
            {
                return ModificationUtils.ModType.Unknown;
            }

            int trans_index = ModificationUtils.GetFragmentIndex(_re, fragment_name, frag_index);

            if (trans_index < 1)
            {
                return ModificationUtils.ModType.Unknown;
            }

            // A fragment carries the tag only when its ion number reaches the first TMT position
            // for its own ion type. For example, with the first b position at 3, b2 gives Unknown
            // and b3 gives the type.
            if (!((frag_index == ModificationUtils.FragmentType.B && trans_index >= _min_tmt_b_index) ||
                (frag_index == ModificationUtils.FragmentType.Y && trans_index >= _min_tmt_y_index)))
            {
                return ModificationUtils.ModType.Unknown;
            }


            return TMTModType;
        }
    }

}
