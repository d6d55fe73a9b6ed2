/*
 * Edits a ROM's pattern sets from the command line. The whole file is loaded into buf. "get"
 * prints one set as rows of 'o' and '.'. "set" parses rows, has banana write them at a bank and
 * address, and saves buf over the same file.
 */
using System;
using System.IO;
using System.Text;

namespace DK2BananaEditor
{
    static class Program
    {
        /// <summary>
        /// This is the image that banana reads and writes; changes reach disk only through the
        /// WriteAllBytes after set.
        /// </summary>
        public static byte[] buf;

        //ROM get TABLE NUMBER / ROM set BANK ADDRESS ROW...
        [STAThread]
        static void Main(string[] args)
        {
            buf = File.ReadAllBytes(args[0]);

            if (args[1] == "get")
            {
                // A false result prints nothing; the table offset is hex and the index is decimal.
                if (banana.GetBananaSet(Convert.ToInt32(args[2], 16), byte.Parse(args[3])))
                {
                    //上の行(y = 0)から1行ずつ表示
                    for (int y = 0; y < banana.height; y++)
                    {
                        StringBuilder row = new StringBuilder();
                        for (int x = 0; x < banana.width; x++)
                        {
                            row.Append(banana.set[x, y] ? 'o' : '.');
                        }
                        Console.WriteLine(row);
                    }
                }
            }
            else if (args[1] == "set")
            {
                //行は上から順、1文字が1マス
                bool[,] set = new bool[args[4].Length, args.Length - 4];
                for (int y = 0; y < set.GetLength(1); y++)
                {
                    for (int x = 0; x < set.GetLength(0); x++)
                    {
                        // The width comes from the first row: a shorter later row throws, extra
                        // characters are ignored, and any character other than 'o' is empty.
                        set[x, y] = args[4 + y][x] == 'o';
                    }
                }
                banana.SetBananaSet(Convert.ToByte(args[2], 16), Convert.ToUInt16(args[3], 16), set);
                File.WriteAllBytes(args[0], buf);
            }
        }
    }
}
