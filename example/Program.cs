/*
 * Loads the INI file named first, prints one section and name lookup or a fallback text, and
 * writes the parsed data to an optional fourth argument.
 */
using System;

namespace KeybindsConfigEditor
{
    public class Program
    {
        // Usage: FILE SECTION NAME [OUTFILE]
        public static void Main(string[] args)
        {
            IniFile ini = new IniFile();
            ini.ReadFromFile(args[0]);
            Console.WriteLine(ini.GetValue(args[1], args[2], "(not found)"));
            if (args.Length > 3)
            {
                ini.WriteToFile(args[3]);
            }
        }
    }
}
