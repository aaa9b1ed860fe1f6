/*
 * Checks IniFile parsing, case-insensitive lookup and output with xunit, mostly parsing in-memory
 * lines through a helper and using temporary files only for the read and write paths.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace KeybindsConfigEditor
{
    public class IniFileTests
    {
        /// <summary>
        /// Parses the given lines without disk access, so each test states its input inline.
        /// </summary>
        private static IniFile Read(params string[] lines)
        {
            IniFile ini = new IniFile();
            ini.ReadFromTextBuffer(lines);
            return ini;
        }

        [Fact]
        public void ReadFromFileFillsSections()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "[Keys]", "Jump=Space", "", "[Video]", "Width=1920" });
            IniFile ini = new IniFile();
            Assert.True(ini.ReadFromFile(path));
            // Deleted before the checks, so the later asserts rely only on what was parsed into
            // memory.
            File.Delete(path);
            Assert.Equal(new[] { "Keys", "Video" }, ini.Sections.Select(s => s.Name));
            Assert.Equal("Jump", ini.Sections[0].Values[0].Name);
            Assert.Equal("Space", ini.Sections[0].Values[0].Value);
            Assert.Equal("1920", ini.Sections[1].Values[0].Value);
        }

        [Fact]
        public void LookupsIgnoreCase()
        {
            IniFile ini = Read("[Keys]", "Jump=Space");
            Assert.Same(ini.Sections[0], ini.FindSectionByName("KEYS"));
            Assert.Same(ini.Sections[0].Values[0], ini.Sections[0].FindValueByName("jump"));
            Assert.Equal("Space", ini.GetValue("keys", "JUMP", "none"));
        }

        [Fact]
        public void WriteToFileWritesEverySectionWithBlankLineAfter()
        {
            IniFile ini = Read("[Keys]", "Jump=Space", "[Video]", "Width=1920");
            string path = Path.GetTempFileName();
            Assert.True(ini.WriteToFile(path));
            string text = File.ReadAllText(path);
            File.Delete(path);
            string nl = Environment.NewLine;
            // Each section is written as its header, then its name=value lines, then an empty
            // line, including after the last section.
            Assert.Equal("[Keys]" + nl + "Jump=Space" + nl + nl + "[Video]" + nl + "Width=1920" + nl + nl, text);
        }

        [Fact]
        public void HeaderNeedsBracketsAtBothEndsAndLinesBeforeFirstSectionAreIgnored()
        {
            // 'a=before' comes before any header and is dropped; '[]' opens a section named ''; '
            // [Indented]' and '[Commented] ;c' are not headers and, lacking '=', add no values.
            IniFile ini = Read("a=before", "[]", "x=1", " [Indented]", "[Commented] ;c");
            Assert.Single(ini.Sections);
            Assert.Equal("", ini.Sections[0].Name);
            Assert.Equal(new[] { "x" }, ini.Sections[0].Values.Select(v => v.Name));
        }

        [Fact]
        public void ValueLinesNeedANameAndSplitAtFirstEquals()
        {
            // 'noequals' has no '=' and '=start' has an empty name, so both are dropped; 'a=b=c'
            // splits at its first '='.
            IniFile ini = Read("[S]", "noequals", "=start", "a=b=c");
            IniValue value = Assert.Single(ini.Sections[0].Values);
            Assert.Equal("a", value.Name);
            Assert.Equal("b=c", value.Value);
        }

        [Fact]
        public void GetValueReturnsFirstDuplicateOrDefault()
        {
            // Case is ignored, so the expected '1' comes from the first matching section and its
            // first matching value.
            IniFile ini = Read("[S]", "k=1", "K=2", "[s]", "k=3");
            Assert.Equal("1", ini.GetValue("s", "k", "none"));
            Assert.Equal("none", ini.GetValue("Absent", "k", "none"));
            Assert.Equal("none", ini.GetValue("S", "absent", "none"));
        }
    }
}
