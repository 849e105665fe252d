/*
 * Stores an array of any rank as one flat list plus a list of sizes, and converts an index tuple
 * to a flat position with the first index varying fastest. Get and Set share GetFlatIndex. The
 * constructors that take data check its length against the product of the sizes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

#endregion

namespace Brimerel.QUASANIX.Common.CalibrationConfig
{
    /// <summary>
    /// Multi-dimensional array stored as a flat list
    /// </summary>
    /// <typeparam name="T">Type of the elements</typeparam>
    [DataContract]
    public class MDArray<T>
    {
        [DataMember]
        public List<int> Dimensions { get; set; }

        [DataMember]
        public IList<T> Data { get; set; }

        /// <summary>
        /// Total number of elements given the dimensions
        /// </summary>
        public int Count => Dimensions.Aggregate(1, (total, next) => total * next);

        /// <summary>
        /// Leaves Dimensions and Data null.
        /// </summary>
        public MDArray()
        {
        }

        /// <summary>
        /// Allocates a fresh array of Count default elements; for example, sizes 2,3 give six nulls
        /// for double?.
        /// </summary>
        public MDArray(params int[] dimensions)
        {
            Dimensions = dimensions.ToList();
            Data = new T[Count];
        }

        public MDArray(IList<T> data, params int[] dimensions)
        {
            Data = data;
            Dimensions = dimensions.ToList();
            ValidateSize(data);
        }

        /// <summary>
        /// Keeps the passed list and data themselves, not copies, so later changes to either show
        /// up here and can break the size match checked below.
        /// </summary>
        public MDArray(IList<T> data, List<int> dimensions)
        {
            Data = data;
            Dimensions = dimensions;
            ValidateSize(data);
        }

        /// <summary>
        /// Gets the element at the given indexes
        /// </summary>
        public T Get(params int[] indexes)
        {
            return Data[GetFlatIndex(indexes)];
        }

        /// <summary>
        /// Sets the element at the given indexes
        /// </summary>
        public void Set(T value, params int[] indexes)
        {
            Data[GetFlatIndex(indexes)] = value;
        }

        private void ValidateSize(IList<T> data)
        {
            if (data.Count != Count)
            {
                throw new ArgumentException(string.Format("Dimensions {0} do not match size of data {1}",
                    string.Join(",", Dimensions), data.Count));
            }
        }

        private int GetFlatIndex(int[] indexes)
        {
            if (indexes.Length != Dimensions.Count)
            {
                throw new ArgumentException(string.Format("Bad number of indexes, expecting {0}", Dimensions.Count), nameof(indexes));
            }

            var flatIndex = 0;
            for (var dimension = indexes.Length - 1; dimension >= 0; dimension--)
            {
                // The stride of a dimension is the product of all sizes before it. With sizes 2,3,
                // indexes (1,2) give 1*1 + 2*2 = 5.
                var stride = Dimensions.GetRange(0, dimension).Aggregate(1, (total, next) => total * next);
                flatIndex += indexes[dimension] * stride;
            }

            return flatIndex;
        }
    }
}
