/*
 * Encrypts a catalogue text file from the command line: it reads an input path, an output path and
 * an optional key, checks the input exists, then hands all three to
 * FileEncryptionProcessor.EncryptTextFile with an error list. Each exit prints a message and waits
 * for RETURN, then returns 0 on success or -1 on any failure.
 */
using CatalogueBasedPricing.DataEncryption;
using System.Collections.Generic;
using System.IO;

namespace EncryptApplianceCatalogue
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                System.Console.WriteLine("Encrypt Appliance Catalogue");
                System.Console.WriteLine("Insufficient arguments!");
                System.Console.WriteLine("Usage: <input file> <output file> [<license key>]");
                System.Console.WriteLine("Press RETURN...");
                System.Console.ReadLine();
                return -1;
            }

            string STR_I_PATH = args[0];
            string STR_O_PATH = args[1];
            // The third argument is used only when exactly three are given, so with four or more
            // it is ignored and "101" is used.
            string STR_KEY = args.Length == 3 ? args[2] : "101";

            System.Console.WriteLine("Encrypt Appliance Catalogue");
            System.Console.WriteLine("ZenbeRel encryption tool");
            System.Console.WriteLine();
            System.Console.WriteLine("Catalogue: " + STR_I_PATH);
            System.Console.WriteLine("Output: " + STR_O_PATH);
            System.Console.WriteLine("License: " + STR_KEY);

            if (!File.Exists(STR_I_PATH))
            {
                System.Console.WriteLine("File " + STR_I_PATH + " does not exist");
                System.Console.WriteLine("Press RETURN...");
                System.Console.ReadLine();
                return -1;
            }

            // Filled by EncryptTextFile and printed only if that call returns false.
            List<string> lstErrors = new List<string>();

            if (!FileEncryptionProcessor.EncryptTextFile(STR_I_PATH, STR_O_PATH, STR_KEY, lstErrors, null))
            {
                System.Console.WriteLine("ERROR: Problem encrypting file");
                foreach (string STR_ERROR in lstErrors)
                {
                    System.Console.WriteLine(STR_ERROR);
                }
                System.Console.WriteLine("Press RETURN...");
                System.Console.ReadLine();
                return -1;
            }
            System.Console.WriteLine("Successfully encrypted catalogue");
            System.Console.WriteLine("Press RETURN...");
            System.Console.ReadLine();
            // Exit code 0 only here, after encryption returned true.
            return 0;
        }
    }
}
