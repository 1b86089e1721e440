namespace Unity.IO.Compression
{
    /// <summary>
    /// The bytes still to be encoded: Count bytes of Buffer from StartIndex.
    /// </summary>
    internal class DeflateInput
    {
        internal byte[] Buffer;
        internal int Count;
        internal int StartIndex;

        internal void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
