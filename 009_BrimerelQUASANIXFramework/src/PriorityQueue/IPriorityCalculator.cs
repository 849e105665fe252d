namespace Brimerel.QUASANIX.Framework.PriorityQueue
{
    /// <summary>
    /// Sees if T fits the criteria of this queue.
    /// </summary>
    interface IPriorityCalculator<T>
    {
        /// <summary>
        /// Does the specified object fit up the given queue.
        /// </summary>
        /// <param name="t">The object to check</param>
        /// <returns>If t fits this queue</returns>
        bool HasPriority(T t);
    }
}
