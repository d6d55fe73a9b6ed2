/*
 * Decodes and encodes banana placement patterns in Program.buf: a width byte, a height byte, then
 * one bit per cell, packed from the lowest bit up. Cells go column by column from the left, each
 * column from the bottom row upward. GetBananaSet finds a pattern through a table of word pointers
 * and leaves the grid in set, width and height, with Data just past the pattern's last byte.
 * SetBananaSet writes a grid at a bank and address in the same layout.
 */
using System;
using System.Windows.Forms;
using stdfunc;

namespace DK2BananaEditor
{
    class banana
    {
        public static int Bananaset_Start;
        public static int width;
        public static int height;
        public static bool[,] set;
        public static int Data;

        public static bool GetBananaSet(int Offset, byte BananaSetNo)
        {
            //指定したオフセットからバナナデータ用ポインタを取り、該当するバナナ配置パターンのオフセットを取得
            Bananaset_Start = Offset + data_rw.read_data_word(Program.buf, Offset + BananaSetNo * 2);
            Data = Bananaset_Start;

            //バナナ配置パターンデータ内の横幅と縦幅を取得
            width  = data_rw.read_data_byte(Program.buf, Data++);
            height = data_rw.read_data_byte(Program.buf, Data++);

            //該当サイズのboolean配列を用意
            set = new bool[width, height];

            //バイトデータの展開
            int index_X = 0;
            // Decoding starts at the bottom row of the first column.
            int index_Y = height - 1;
            int index_A = 0;
            // The height test stops a zero-height pattern from looping forever, because index_X
            // only advances when a column completes.
            while (index_X < width && height > 0)
            {
                //システム上展開可能な範囲を超える場合はそのデータを反映させずに終了
                if (index_X < 32 && index_Y < 24)
                {
                    //ビットごとにsetに格納 0の場合はfalse、1の場合はtrue
                    set[index_X, index_Y] = (data_rw.read_data_byte(Program.buf, Data) & (1 << index_A)) != 0;
                }
                else
                {
                    MessageBox.Show("異常なバナナ配置パターンです。展開に失敗しました。", "エラー",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return false;
                }

                //次のビットへ
                if (++index_A == 8)
                {
                    index_A = 0;
                    Data++;
                }

                //下から上のデータ展開が終わったら次の左列へ
                if (index_Y > 0)
                {
                    index_Y--;
                }
                else
                {
                    index_Y = height - 1;
                    index_X++;
                }
            }

            //途中まで読んだバイトの次へ
            if (index_A != 0)
            {
                // Example: width 3 and height 2 need 6 bits in one byte. The bits are ordered
                // (0,1),(0,0),(1,1),(1,0),(2,1),(2,0), so Data ends at Bananaset_Start+3.
                Data++;
            }

            return true;
        }

        public static void SetBananaSet(byte bank, ushort Aadrs, bool[,] Set)
        {
            // The byte casts keep only the low 8 bits of dimensions above 255.
            byte w = (byte)Set.GetLength(0);
            byte h = (byte)Set.GetLength(1);

            //バイトデータ書き込み用
            byte []flags = new byte[8];

            //バナナ配置パターンデータの横幅と縦幅を書き込み
            data_rw.write_data_byte(Program.buf, bank, Aadrs++, w);
            data_rw.write_data_byte(Program.buf, bank, Aadrs++, h);

            //バイトデータの展開
            int index_X = 0;
            int index_Y = h - 1;

            //バイトフラグのインデックス
            int index_F = 0;
            byte bytedata;
            while (index_X < w && h > 0)
            {
                //1バイト書き込み用の配列に1ビット分転記
                flags[index_F] = Convert.ToByte(Set[index_X, index_Y]);

                //次のビットへ
                if (++index_F == 8)
                {
                    index_F = 0;
                    //バイトデータに変換 ビットが右から順番に並んでいる
                    bytedata = (byte)(
                           (flags[0]     ) | (flags[1] << 1) | (flags[2] << 2) | (flags[3] << 3) |
                            (flags[4] << 4) | (flags[5] << 5) | (flags[6] << 6) | (flags[7] << 7));
                    data_rw.write_data_byte(Program.buf, bank, Aadrs++, bytedata);
                    //ユーザー定義バナナセットを定義する時は直前のデータが継続する可能性が無いので
                    //一時配列は念の為直前に書き込んだデータは初期化しておく
                    flags[0] = flags[1] = flags[2] = flags[3] = flags[4] = flags[5] = flags[6] = flags[7] = 0;
                }

                //下から上のデータ展開が終わったら次の左列へ
                if (index_Y > 0)
                {
                    index_Y--;
                }
                else
                {
                    index_Y = h - 1;
                    index_X++;
                }
            }

            // A leftover partial byte is written here, so the byte count matches what GetBananaSet
            // consumes.
            if (index_F != 0)
            {
                bytedata = (byte)(
                            (flags[0]) | (flags[1] << 1) | (flags[2] << 2) | (flags[3] << 3) |
                            (flags[4] << 4) | (flags[5] << 5) | (flags[6] << 6) | (flags[7] << 7));
                //以下で最後の1バイトを入れます
                data_rw.write_data_byte(Program.buf, bank, Aadrs++, bytedata);
            }
        }
    }
}
