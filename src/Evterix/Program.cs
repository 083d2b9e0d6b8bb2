/*
 * Reads a text file named on the command line and, depending on a mode digit in the second
 * argument, writes frequency statistics next to it: counts of words or adjacent word pairs, the
 * share of each character code below 256, the share of each two-character sequence, the share
 * among the marks ! ? and ", or the share of words from a dictionary.csv list. Main picks the mode
 * and does all counting inline. CountOccurrences supports the pair mode. writeCharPres and
 * writeCharsXxXPres format the character results as semicolon-separated CSV. Output names come
 * from the input path with its last four characters replaced by "_output.xml" or "_output.csv".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Evterix
{
    internal class Program
    {
        /// <summary>
        /// Inclusive bounds of the character codes tracked, giving 256 slots indexed directly by
        /// the char value.
        /// </summary>
        private const int CHAR_MIN = 0;
        private const int CHAR_MAX = 255;

        static void Main(string[] args)
        {
            Console.WriteLine("Utility which counts number of words in text files. Format args ... 1. arg. input file name. Output output.csv output.xml");
            Console.WriteLine("2. arg. : 1 - work with 1 word, 2 - work with 2 words, 3 - chars count, 4 - XxX char count, , 5 - expresive char count, 6 - count according vocabulary");
            Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");
            // args[0] is the input path and args[1] the mode; both are indexed without a length
            // check, so both arguments must be given.
            string inputFilePath = args[0];

           // Cuts off the last four characters on the assumption of an extension such as ".txt",
           // so "text.txt" gives outputs named "text_output.xml" and "text_output.csv".
           string vystup = inputFilePath.Substring(0,inputFilePath.Length-4);

            // The mode blocks are separate if statements, but args[1] can equal only one digit
            // string, so at most one block runs.
            if (args[1] == "1")
            {
                if (!File.Exists(args[0]))
                {
                    Console.WriteLine("File does not exist. Exit.");
                    Environment.Exit(0);
                }
                string outputFilePath = vystup+"_output.xml";
                string outputFilePath2 = vystup + "_output.csv"; 
                
                // Lower-cases the whole text and splits on space, comma, period, tab and line
                // breaks, dropping empty pieces, so "The cat. the" yields "the", "cat", "the".
                string[] words = File.ReadAllText(inputFilePath).ToLower().Split(new[] { ' ', ',', '.', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                // Groups identical words into a word-to-count map, which gives {the: 2, cat: 1}
                // for the example above. The XML and the CSV both list words in this map's
                // enumeration order.
                var wordCounts = words.GroupBy(word => word).ToDictionary(group => group.Key, group => group.Count());

                var xDocument = new XDocument(
                    new XElement("WordCounts",
                        wordCounts.Select(pair =>
                            new XElement("Word",
                                new XAttribute("Value", pair.Key),
                                new XAttribute("Count", pair.Value)))));

                xDocument.Save(outputFilePath);

                Console.WriteLine("Word counts saved to the XML.");


                // One "word,count" line per word with no header. Words never contain commas
                // because commas were split on.
                string csvString = string.Join(Environment.NewLine, wordCounts.Select(pair => $"{pair.Key},{pair.Value}"));


                File.WriteAllText(outputFilePath2, csvString);


                Console.WriteLine("Word counts saved to the CSV.");



                Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");
            }


            if (args[1] == "2")
            {
                // Uses the same tokenising as mode 1, applied to the whole file, so a pair can
                // span a line break.
                string[] words = File.ReadAllText(inputFilePath).ToLower().Split(new[] { ' ', ',', '.', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                string outputFilePath = vystup + "_output.xml";
                string outputFilePath2 = vystup + "_output.csv";

                var wordPairs = new Dictionary<string, int>();

                // Stops one short of the end so words[i + 1] exists. "a b c" gives the pairs "a b"
                // and "b c", and input with fewer than two words gives no pairs.
                for (int i = 0; i < words.Length - 1; i++)
                {
                    // The single space joining the two words is the only separator in the key,
                    // which is safe because spaces never occur inside a token.
                    string currentPair = words[i] + " " + words[i + 1];

                    if (wordPairs.ContainsKey(currentPair))
                        wordPairs[currentPair]++;
                    else
                        wordPairs[currentPair] = 1;
                }

                
                XDocument xDocument = new XDocument(
                    new XElement("WordPairs",
                        wordPairs.Select(pair =>
                            new XElement("WordPair",
                                new XAttribute("Value", pair.Key),
                                new XAttribute("Count", pair.Value)))));

                
                xDocument.Save(outputFilePath);

                Console.WriteLine("Word pair counts have been saved to the XML file.");




                Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");
            }

            if (args[1] == "3") 
            {
                string outputFilePath = vystup + "_output.xml";
                string outputFilePath2 = vystup + "_output.csv";
                int total_len = 0;

                int[] chars = new int[256];

                double[] chars_pres = new double[256];

                using (StreamReader reader = new StreamReader(inputFilePath))
                {
                    while (!reader.EndOfStream)

                    {
                        string line = reader.ReadLine();
                        // ReadLine strips line terminators, so newline characters are never
                        // counted.
                        foreach (char c in line)
                        {
                            // Characters at code 256 or above are skipped and also left out of
                            // total_len, so the shares cover only the tracked range.
                            if (c < 256)
                            {
                                chars[c]++;
                                total_len++;
                            }
                        }

                    }
                }


                for (int c = CHAR_MIN; c <= CHAR_MAX; ++c)
                {
                    chars_pres[c] = 0;
                    
                    // Each share is count over tracked characters: the line "ab" gives 0.5 for 'a'
                    // and 'b'. With no tracked characters total_len is 0, and every share is
                    // 0.0/0, which is NaN.
                    chars_pres[c] = ((double)(chars[c]) / (total_len));
                }

               
                writeCharPres(outputFilePath2, chars_pres);
                Console.WriteLine("Character presence saved to CSV file successfully.");




                Console.WriteLine("Char counts saved to the CSV.");


                Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");


            }


            if (args[1] == "4") 
            {
                string outputFilePath = vystup + "_output.xml";
                string outputFilePath2 = vystup + "_output.csv";
                int total_len = 0;

                int[,] chars = new int[256, 256];
                for (int i = CHAR_MIN; i <= CHAR_MAX; ++i)
                {
                   for (int j = CHAR_MIN; j <= CHAR_MAX; ++j)
                   {
                        chars[i, j] = 0;
                   }

                }



                double[,] chars_pres = new double[256,256];


                using (StreamReader reader = new StreamReader(inputFilePath))
                {
                    while (!reader.EndOfStream)

                    {
                        string line = reader.ReadLine();
                        // total_len counts every character on the line, including codes above 255,
                        // and is used as the denominator for the pair shares.
                        total_len += line.Length;
                       
           
                        // Tries all 256×256 two-character strings on each line and adds the
                        // non-overlapping ordinal hits, so row i and column j hold the count of
                        // char i followed by char j. Pairs across line breaks are never seen
                        // because ReadLine splits them.
                        for (int i = CHAR_MIN; i <= CHAR_MAX; ++i)
                        {
                            
                            for (int j = CHAR_MIN; j <= CHAR_MAX; ++j)
                            {
                                
                                char c1 = (char)i;
                                char c2 = (char)j;
                                string pair = c1.ToString() + c2.ToString();
                                int count = CountOccurrences(line, pair);
                                chars[i, j] += count;
                            }

                        }
                            
                    }
                }

                for (int i = CHAR_MIN; i <= CHAR_MAX; ++i)
                {
                    for (int j = CHAR_MIN; j <= CHAR_MAX; ++j)
                    {
                        chars_pres[i, j] = 0;

                        // Divides pair counts by the character total, not by the number of pairs.
                        // The line "abc" gives "ab" = 1/3 and "bc" = 1/3.
                        chars_pres[i, j] = ((double)(chars[i, j]) / (total_len));
                    }
                 }

                writeCharsXxXPres(outputFilePath2, chars_pres);
                Console.WriteLine("Character presence XxX saved to CSV file successfully.");




                Console.WriteLine("Char counts saved to the CSV.");


                Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");


            }




            if (args[1] == "5")
            {
                string outputFilePath = vystup + "_output.xml";
                string outputFilePath2 = vystup + "_output.csv";
                int total_len = 0;



                int[] chars = new int[256];


                double[] chars_pres = new double[256];

                using (StreamReader reader = new StreamReader(inputFilePath))
                {
                    while (!reader.EndOfStream)

                    {
                        string line = reader.ReadLine();
                        foreach (char c in line)
                        {

                            if (c < 256)
                            {
                                // Only '!', '?' and '"' are counted and added to total_len, so the
                                // shares are relative to these three marks. "!!?" gives '!' 0.6667
                                // and '?' 0.3333, and every other code gives 0.
                                if (c == '!' || c == '?' || c == '"')
                                {
                                    chars[c]++;
                                    total_len++;
                                }
                                    
                             }
                        }

                    }
                }


                for (int c = CHAR_MIN; c <= CHAR_MAX; ++c)
                {
                    chars_pres[c] = 0;

                    chars_pres[c] = ((double)(chars[c]) / (total_len));
                }


                writeCharPres(outputFilePath2, chars_pres);
                Console.WriteLine("Character presence saved to CSV file successfully.");




                Console.WriteLine("Char counts saved to the CSV.");


                Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");


            }



            if (args[1] == "6")
            {

                // Relative path, so dictionary.csv is looked up in the current working directory.
                string dictionaryFilePath = "dictionary.csv"; 


                List<WordEntry> dictionary = new List<WordEntry>();

                using (StreamReader reader = new StreamReader(dictionaryFilePath))
                {
                    string line;
                    bool isFirstLine = true;

                    while ((line = reader.ReadLine()) != null)
                    {

                        // The first line of the dictionary file is skipped as a header.
                        if (isFirstLine)
                        {
                            isFirstLine = false;
                            continue;
                        }

                        string[] parts = line.Split(',');
                        if (parts.Length >= 2)
                        {
                            // int.Parse throws on a non-numeric ID field, which stops the program.
                            // Lines with fewer than two comma-separated fields are reported and
                            // skipped.
                            int id = int.Parse(parts[0]);
                            string word = parts[1];

                            WordEntry entry = new WordEntry
                            {
                                ID = id,
                                Word = word.Substring(0, word.Length - 1),
                                Count = 0,
                                CountD = 0.0,
                            };

                            dictionary.Add(entry);
                        }
                        else
                            Console.WriteLine($"Invalid line: {line}");

                    }
                }

                string[] words = File.ReadAllText(inputFilePath).ToLower().Split(new[] { ' ', ',', '.', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                string outputFilePath = vystup + "_output.xml";
                string outputFilePath2 = vystup + "_output.csv";

                int total_count = 0;

                for (int i = 0; i < words.Length; i++)
                {
                    // Input words are already lower-cased, and both sides are upper-cased before
                    // comparing, so matching ignores case.
                    string currentWord = words[i].ToUpper();


                    foreach (var wordEntry in dictionary)
                    {
                        Console.WriteLine(currentWord + " "+wordEntry.Word.ToUpper());
                        // Matches an exact word or the word minus its final character, so "CATS"
                        // counts for "CAT". One input word can count for several entries, and
                        // total_count counts matches rather than input words.
                        if (wordEntry.Word.ToUpper() == currentWord || wordEntry.Word.ToUpper() == currentWord.Substring(0, currentWord.Length - 1))
                        {

                            wordEntry.Count++;
                            total_count++;
                            

                        }
                    }
                }

                foreach (var wordEntry in dictionary)
                {
                    // Each entry's share of all matches. If nothing matched, total_count is 0 and
                    // every share is NaN.
                    wordEntry.CountD = (double)wordEntry.Count / total_count;
                    Console.WriteLine($"{wordEntry.CountD.ToString("0.0000")};{wordEntry.Count};{total_count};");
                }

                using (StreamWriter writer = new StreamWriter(outputFilePath2, false, System.Text.Encoding.UTF8))
                {
                    foreach (var wordEntry in dictionary)
                    {
                        // Writes one "ID;word;share;" line per entry, in the order of the
                        // dictionary file. The share is written with default formatting, not
                        // rounded.
                        writer.WriteLine($"{wordEntry.ID};{wordEntry.Word};{wordEntry.CountD};");

                    }
                }




                Console.WriteLine("Word counts with dictionary have been saved to the output file.");
                Console.WriteLine("-------------------------------------------------------------------------------------------------------------------------");
            }

        }

        /// <summary>
        /// Counts non-overlapping ordinal occurrences by restarting the search after each match.
        /// "aaaa" with "aa" gives 2, and "aaa" with "aa" gives 1.
        /// </summary>
        private static int CountOccurrences(string input, string substring)
        {
            int count = 0;
            int index = input.IndexOf(substring, StringComparison.Ordinal);

            while (index != -1)
            {
                count++;
                index = input.IndexOf(substring, index + substring.Length, StringComparison.Ordinal);
                
            }

            return count;
        }

        /// <summary>
        /// Writes 256 lines of the form "code;share;" with four decimals, for example "97;0.5000;".
        /// The decimal separator follows the current culture.
        /// </summary>
        internal static void writeCharPres(string filePath, double[] charPresence)
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
            {
                for (int i = CHAR_MIN; i <= CHAR_MAX; ++i)
                {
                    writer.WriteLine($"{i};{charPresence[i].ToString("0.0000")};");
                }
            }
        }

        /// <summary>
        /// Writes a 256×256 grid as 256 lines. Line i holds the shares of char i followed by each
        /// char j, every value ending in ';', plus one extra ';' at the end of the line.
        /// </summary>
        internal static void writeCharsXxXPres(string filePath, double[,] charPresence)
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
            {
                for (int i = CHAR_MIN; i <= CHAR_MAX; ++i)
                {
                    string line = "";
                    for (int j = CHAR_MIN; j <= CHAR_MAX; ++j)
                    {
                     
                        line += charPresence[i,j].ToString() + ";";
                    }
                    writer.WriteLine(line+";");
                }
            }
        }

    } 




    /// <summary>
    /// One dictionary word in mode 6: its ID and word from dictionary.csv, its match count, and
    /// CountD, that count as a share of all matches.
    /// </summary>
    public class WordEntry
    {
        public int ID { get; set; }
        public string Word { get; set; }
        public int Count { get; set; }

        public double CountD { get; set; }
    }



}
