/*
 * Runs the catalogue encryption tool's entry point in this process and checks the files it writes
 * with the decryptor. A text file encrypted with a given key, or with the default one, reads back
 * line for line. A wrong key, an unencrypted file, a missing input and too few arguments are all
 * refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CatalogueBasedPricing.DataEncryption;
using Xunit;

namespace Program.Tests.EncryptApplianceCatalogue
{
    public class EncryptApplianceCatalogueTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "encrypt-" + Guid.NewGuid().ToString("N"));

        public EncryptApplianceCatalogueTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Loads the program's assembly and invokes its Main with the given arguments, returning
        /// its exit code. During the call, standard input holds one empty line so a console read
        /// returns instead of waiting, and the old input is restored afterwards.
        /// </summary>
        static int RunMain(params string[] args)
        {
            var main = Assembly.Load("EncryptApplianceCatalogue").EntryPoint;
            var input = Console.In;
            Console.SetIn(new StringReader("\n"));
            try { return (int) main.Invoke(null, new object[] { args }); }
            finally { Console.SetIn(input); }
        }

        [Fact]
        public void EncryptedCatalogueIsReadBackWithItsKey()
        {
            // The non-ASCII letter and the empty line check that the round trip keeps both.
            var lines = new[] { "[Appliance]", "Name=Oven Ünit 600", "Width=597", "" , "Depth=560" };
            var input = Path.Combine(_folder, "APPL.TXT");
            // The out folder does not exist beforehand, so the run must create it.
            var output = Path.Combine(_folder, "out", "APPL.APP");
            File.WriteAllLines(input, lines);

            Assert.Equal(0, RunMain(input, output, "205"));
            Assert.DoesNotContain("Oven", File.ReadAllText(output));

            var errors = new List<string>();
            Assert.Equal(lines, FileEncryptionProcessor.ReadAndDecryptTextFileLines(output, "205", errors));
            Assert.Empty(errors);

            // With no key argument, the output reads back with key 101.
            Assert.Equal(0, RunMain(input, output));
            Assert.Equal(lines, FileEncryptionProcessor.ReadAndDecryptTextFileLines(output, "101", errors));
        }

        [Fact]
        public void WrongKeyMissingFileAndPlainFileAreRefused()
        {
            var input = Path.Combine(_folder, "a.txt");
            var output = Path.Combine(_folder, "a.app");
            File.WriteAllText(input, "secret line");
            var errors = new List<string>();
            Assert.True(FileEncryptionProcessor.EncryptTextFile(input, output, "101", errors));

            // A wrong key yields no lines and an error that mentions the key.
            Assert.Empty(FileEncryptionProcessor.ReadAndDecryptTextFileLines(output, "102", errors));
            Assert.Contains("key", errors[0]);

            errors.Clear();
            // A file that was never encrypted yields no lines and exactly one error.
            Assert.Empty(FileEncryptionProcessor.ReadAndDecryptTextFileLines(input, "101", errors));
            Assert.Single(errors);

            // A missing input file and a run with only one argument both end with exit code -1.
            Assert.Equal(-1, RunMain(Path.Combine(_folder, "missing.txt"), output));
            Assert.Equal(-1, RunMain(input));
        }
    }
}
