/*
 * Reads a byte or a little-endian word by file offset, and writes a byte by bank and address.
 */
namespace stdfunc
{
    static class data_rw
    {
        public static byte read_data_byte(byte[] buf, int offset)
        {
            return buf[offset];
        }

        //リトルエンディアン(下位バイトが先)の2バイトを読む
        public static ushort read_data_word(byte[] buf, int offset)
        {
            // Bytes 0x34 0x12 give 0x1234.
            return (ushort)(buf[offset] | (buf[offset + 1] << 8));
        }

        //HiROM、コピアヘッダ無し: バンクC0-FFが64KiBずつファイル先頭から並ぶ
        public static void write_data_byte(byte[] buf, byte bank, ushort address, byte value)
        {
            // Masking drops the top two bank bits, so C0:0104 maps to offset 0x104 and C1:8000 to
            // 0x18000.
            buf[((bank & 0x3F) << 16) | address] = value;
        }
    }
}
