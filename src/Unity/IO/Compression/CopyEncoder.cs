using System;

namespace Unity.IO.Compression
{
    /// <summary>
    /// Writes deflate stored (uncompressed) blocks: a 3-bit header, byte alignment, LEN and NLEN,
    /// then raw bytes.
    /// </summary>
    internal class CopyEncoder
    {
        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;

        // Constructor
        public CopyEncoder()
        {
        }

        // compress
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int blockSize = 0;

            // block size is lesser of number of bits in output buffer,
            // or number of input bytes, or what can be encoded
            if (input != null)
            {
                // Limits the block to the free output space minus header padding; with a null
                // input an empty block is written.
                blockSize = Math.Min(input.Count, (output.FreeBytes - PaddingSize) - output.BitsInBuffer);
                // Caps at 65531 so LEN stays inside 16 bits with room to spare.
                if (blockSize > MaxUncompressedBlockSize - PaddingSize)
                {
                    blockSize = MaxUncompressedBlockSize - PaddingSize;
                }
            }

            // Write stored block header
            if (isFinal)
            {
                // Header bits: BFINAL in the low bit, block type 00 for stored.
                output.WriteBits(3, 1);
            }
            else
            {
                output.WriteBits(3, 0);
            }

            // Stored-block data must start on a byte boundary, so pending header bits are padded
            // out.
            output.FlushBits();

            WriteLenNLen((ushort)blockSize, output);

            // Copy inputbuffer bytes to the output
            if (input != null && blockSize > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, blockSize);
                input.ConsumeBytes(blockSize);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);

            // NLEN is the ones' complement of LEN, e.g. LEN 5 (0x0005) gives 0xFFFA, so the reader
            // can check the length.
            output.WriteUInt16((ushort)~len);
        }
    }
}
