/*
 * Builds a binary image by placing two input files at hex offsets in one output file, padding the
 * gaps with 0xFF. Filler is written up to the first offset, then the first file is copied until it
 * ends or reaches the second offset. More filler follows up to the second offset, then the whole
 * second file is appended.
 */
using System;
using System.IO;

namespace ConsoleApplicationSydenix
{
    class Program
    {
        static void Main(string[] args)
        {
            int currentByte;
            // Starts as the offset where file1 goes; after the first padding loop it is advanced
            // with each written byte, so it tracks the output length.
            int count_start = 0;
            int count_end = 0x1800;
            string fName1 = "first.txt";
            string fName2 = "first.txt";
            string outFile = "last.bin";
            FileStream fs1, fs2, outputFile;
            int counter;

            // Only exactly five arguments override the defaults; offsets are parsed as hex without
            // a 0x prefix, e.g. "1800" gives 6144.
            if (args.Length == 5)
            {
                fName1 = args[0];
                count_start = Int32.Parse(args[1], System.Globalization.NumberStyles.HexNumber);
                fName2 = args[2];
                count_end = Int32.Parse(args[3], System.Globalization.NumberStyles.HexNumber);
                outFile = args[4];
            }
            try
            {
                fs1 = new FileStream(fName1, FileMode.Open);
            }
            catch (FileNotFoundException ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }
            outputFile = new FileStream(outFile, FileMode.Create);
            for (counter = 0; counter < count_start; counter++)
            {
                outputFile.WriteByte(0xFF);
            }

            // Bytes of file1 lying past count_end are not written.
            do
            {
                currentByte = fs1.ReadByte();
                if (currentByte != -1)
                {
                    outputFile.WriteByte((byte)currentByte);
                    count_start++;
                }
            }
            while (currentByte != -1 && count_start < count_end);

            fs1.Close();
            try
            {
                fs2 = new FileStream(fName2, FileMode.Open);
            }
            catch (FileNotFoundException ex)
            {
                Console.WriteLine(ex.Message);
                outputFile.Close();
                return;
            }
            // currentByte is still a data byte only when the copy stopped on reaching count_end rather
            // than at the end of file1.
            if (currentByte != -1)
                Console.WriteLine("File2 overlay file1");

            // Example: start 0x10, file1 of 0x20 bytes and end 0x100 give 0xD0 filler bytes, so
            // file2 begins at 0x100.
            for (counter = count_start; counter < count_end; counter++)
            {
                outputFile.WriteByte(0xFF);
            }
            // file2 is copied to its end with no length limit.
            do
            {
                currentByte = fs2.ReadByte();
                if (currentByte != -1)
                {
                    outputFile.WriteByte((byte)currentByte);
                    count_start++;
                }
            }
            while (currentByte != -1);

            fs2.Close();
            outputFile.Close();

        }
    }
}
