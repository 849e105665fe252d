namespace Brimerel.DDI.Utils
{
    /// <summary>
    /// Provides an algorithm to compute a hash.
    /// </summary>
    public interface IHashProvider
    {
        /// <summary>
        /// Gets the hash of the given input plus something that is specific
        /// for the server the hash provider is running on.
        /// </summary>
        byte[] GetHash(byte[] passPhraseBytes);

        /// <summary>
        /// Gets a hash based only on the server-specific values.
        /// </summary>
        byte[] GetHash();
    }
}
