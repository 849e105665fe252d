/*
 * Groups acquisitions by shared precursor m/z and splits precursors by protein priority.
 * FindNonUnique compares every acquisition's precursor center with every other one and returns the
 * unmatched acquisitions plus groups of matching ones. FindPriority takes groups from the
 * prioritized proteins listed in the params, updates the params' UI counts, and returns the
 * refined precursors outside those proteins. UniquenessResult and PriorityResult only carry these
 * outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class UniquenessResult
    {
        public List<Acquisition> UniqueAcquisitions { get; }

        public List<List<Acquisition>> NonUniqueAcquisitions { get; }

        public UniquenessResult(List<Acquisition> uniqueAcquisitions, List<List<Acquisition>> nonUniqueAcquisitions)
        {
            UniqueAcquisitions = uniqueAcquisitions;
            NonUniqueAcquisitions = nonUniqueAcquisitions;
        }
    }

    public class PriorityResult
    {
        /// <summary>
        /// The initializers matter only for the one-argument constructor, which leaves
        /// PriorityPrecursors as an empty list.
        /// </summary>
        public List<Precursor> NonPriorityPrecursors { get; } = new List<Precursor>();

        public List<List<Precursor>> PriorityPrecursors { get; } = new List<List<Precursor>>();

        public PriorityResult(List<Precursor> nonPriorityPrecursors, List<List<Precursor>> priorityPrecursors)
        {
            NonPriorityPrecursors = nonPriorityPrecursors;
            PriorityPrecursors = priorityPrecursors;
        }

        public PriorityResult(List<Precursor> nonPriorityPrecursors)
        {
            NonPriorityPrecursors = nonPriorityPrecursors;
        }
    }

    public static class NonUniqueAcquisitions
    {
        /// <summary>
        /// Serves as both the rounding step for group keys and the tolerance for the match test.
        /// </summary>
        private const double PREC_TOL = 0.0001;

        public static UniquenessResult FindNonUnique(List<Acquisition> acqs)
        {
            // Find all the acquisitions that are uniquely defined by their precursors
            // Dictionary will give you a group of indices based on their precursor rounded to 4 digits
            Dictionary<double, HashSet<int>> acqDict = new Dictionary<double, HashSet<int>>();

            // set of existing unique elements
            HashSet<int> unique_idxs = new HashSet<int>();

            // Go through list, find that one with the same precursor
            // If it doesn't exist add to list
            int ct = acqs.Count;
            // Compares every pair in both orders, so the cost grows with the square of the count.
            // Each match is keyed by i's own rounded center, which means an index can end up in
            // more than one group.
            for (int i = 0; i < ct; i++)
            {
                bool isUnique = true;
                for (int j = 0; j < ct; j++)
                {
                    double iPrecMz = Utilities.RoundToNearest(acqs[i].PrecMzExtent.Center, PREC_TOL);
                    // i != j keeps an acquisition from matching itself; j's center is compared
                    // unrounded.
                    if (i != j && Utilities.NearlyEqual(iPrecMz, acqs[j].PrecMzExtent.Center, PREC_TOL))
                    {
                        if (!acqDict.ContainsKey(iPrecMz))
                        {
                            acqDict.Add(iPrecMz, new HashSet<int>());
                        }
                        acqDict[iPrecMz].Add(i);
                        acqDict[iPrecMz].Add(j);
                        isUnique = false;
                    }
                }

                // Unique only when no other acquisition matched i.
                if (isUnique)
                {
                    unique_idxs.Add(i);
                }
            }

            List<Acquisition> unique_acqs = unique_idxs.Select(x => acqs.ElementAt(x)).ToList();

            List<List<Acquisition>> nonUniqueAcqs = new List<List<Acquisition>>();
            // Produces one inner list per rounded key, in dictionary order.
            foreach (HashSet<int> setVal in acqDict.Values)
            {
                nonUniqueAcqs.Add(setVal.Select(x => acqs.ElementAt(x)).ToList());
            }

            return new UniquenessResult(unique_acqs, nonUniqueAcqs);
        }

        /// <summary>
        /// With no prioritized proteins, clears the priority state and returns every refined
        /// precursor as non-priority. Otherwise the priority groups come from all_precursors, not
        /// from refined_precursors, so a priority precursor need not have passed refinement.
        /// </summary>
        public static PriorityResult FindPriority(List<Precursor> refined_precursors, List<Precursor> all_precursors, RefinementParams refinement_params)
        {
            var mHash = refinement_params.ProteinPriorityFile.GetPrioritizedProteins();

            // First trivial case : has no priority 
            if (mHash.Count == 0)
            {
                refinement_params.ClearPrioritizedProteins();
                return new PriorityResult(refined_precursors);
            }

            // go through the peaklist
            // If this protein is in set, add to local set
            Dictionary<string, List<Precursor>> dict_match = new Dictionary<string, List<Precursor>>();
            int ct_ppr = 0;
            // Within each protein, precursors keep their order from all_precursors, and ct_ppr
            // counts every one that matched.
            foreach (Precursor p in all_precursors)
            {
                if (!mHash.Contains(p.Protein))
                {
                    continue;
                }
                
                if (!dict_match.ContainsKey(p.Protein))
                {
                    dict_match.Add(p.Protein, new List<Precursor>());
                }

                dict_match[p.Protein].Add(p);
                ct_ppr++;
            }

            List<List<Precursor>> lppr = new List<List<Precursor>>();
            foreach(List<Precursor> l in dict_match.Values)
            {
                lppr.Add(l);
            }

            // Reports matched proteins, requested proteins and matched precursors, in that order.
            refinement_params.UpdatePrioritizedProteinsUI(dict_match.Count, mHash.Count, ct_ppr);

            // remove the precursors that can be to high priority peaks if no match
            List<Precursor> nnp = new List<Precursor>();
            // Drops any refined precursor whose protein already has a priority group.
            foreach (Precursor p in refined_precursors)
            {
                if (!dict_match.ContainsKey(p.Protein))
                {
                    nnp.Add(p);
                }
            }

            return new PriorityResult(nnp, lppr);
        }
    }
}
