/*
 * End-to-end tests that run the built Evterix program on a text file and check its standard output
 * and the CSV or XML files it writes. Each xUnit test gets its own class instance, so each test
 * gets a fresh temporary directory, which Dispose deletes recursively. RunOn writes text.txt there
 * and calls Run, and Csv and Xml then read text_output.csv and text_output.xml from the same
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Evterix.Tests
{
    public class ProgramTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("evterix").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        // Main ends with Environment.Exit on a missing file, so the built program runs in its own process, as users start it.
        private static string Run(string workDir, string input, string mode)
        {
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = workDir, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Evterix.dll"));
            start.ArgumentList.Add(input);
            start.ArgumentList.Add(mode);
            using (Process process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe buffer
                // cannot stall the child while the test waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private string RunOn(string text, string mode, string workDir = null)
        {
            string input = Path.Combine(dir, "text.txt");
            File.WriteAllText(input, text);
            // The working directory defaults to the temp directory; mode 6 tests change it to
            // choose which dictionary.csv the program finds.
            return Run(workDir ?? dir, input, mode);
        }

        private string[] Csv() => File.ReadAllLines(Path.Combine(dir, "text_output.csv"));

        private string Xml() => File.ReadAllText(Path.Combine(dir, "text_output.xml"));

        [Fact]
        public void Mode1CountsLowerCasedWordsInXmlAndCsv()
        {
            // Mixed case, punctuation, a newline and a tab still give "the" three times once the
            // words are lower-cased.
            RunOn("The cat. the\ndog,\tcat THE", "1");
            Assert.Contains("the,3", Csv());
            Assert.Contains("<Word Value=\"the\" Count=\"3\" />", Xml());
        }

        [Fact]
        public void Mode1MissingFileExitsWithoutOutput()
        {
            string output = Run(dir, Path.Combine(dir, "missing.txt"), "1");
            Assert.Contains("File does not exist. Exit.", output);
            // Only the input path was named and nothing was written, so an empty directory shows
            // that no output files were made.
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void Mode2CountsRepeatedWordPair()
        {
            RunOn("a b a b", "2");
            // "a b a b" gives the adjacent pairs "a b", "b a" and "a b".
            Assert.Contains("<WordPair Value=\"a b\" Count=\"2\" />", Xml());
            Assert.Contains("<WordPair Value=\"b a\" Count=\"1\" />", Xml());
        }

        [Fact]
        public void Mode3WritesShareOfEachCharacterOfTheLines()
        {
            RunOn("ab\ncd", "3");
            Assert.Equal(256, Csv().Length);
            // Row 97 is 'a', which is 1 of the 4 characters in "ab" and "cd", so 0.2500.
            Assert.Equal("97;0.2500;", Csv()[97]);
        }

        [Fact]
        public void Mode4WritesShareOfCharacterPairInMatrix()
        {
            RunOn("abab", "4");
            Assert.Equal(256, Csv().Length);
            // Row 97 is 'a' and field 98 is 'b'.
            Assert.Equal("0.5", Csv()[97].Split(';')[98]);
        }

        [Fact]
        public void Mode5WritesSharesAmongExpressiveCharacters()
        {
            RunOn("Hi! Why? \"ok\" !", "5");
            // The input has two '!', two '"' and one '?', so 5 in total: 2/5 = 0.4000 and 1/5 =
            // 0.2000.
            Assert.Equal("33;0.4000;", Csv()[33]);
            Assert.Equal("34;0.4000;", Csv()[34]);
            Assert.Equal("63;0.2000;", Csv()[63]);
        }

        [Fact]
        public void Mode6CountsWholeWordsAndLastWordWithShippedDictionary()
        {
            RunOn("A cat sat on a dog", "6", AppContext.BaseDirectory);
            Assert.Equal(10, Csv().Length);
            // "cat" and "dog" each make up 1 of the 2 dictionary hits, and "house" has none.
            Assert.Equal(new[] { "1;cat;0.5;", "2;dog;0.5;", "3;house;0;" }, Csv().Take(3));
        }

        [Fact]
        public void Mode6ReportsDictionaryLineWithoutCommaAndCountsTheRest()
        {
            // The header and "broken;" lines have no data before a comma, and only "broken;" is
            // reported.
            File.WriteAllText(Path.Combine(dir, "dictionary.csv"), "ID,Word;\n1,cat;\nbroken;\n2,dog;\n");
            string output = RunOn("cat dog", "6");
            Assert.Contains("Invalid line: broken;", output);
            // The bad line is skipped, so the two remaining words still split the count 0.5 each.
            Assert.Equal(new[] { "1;cat;0.5;", "2;dog;0.5;" }, Csv());
        }
    }
}
