/*
 * Reads and writes an INI-style text format, held in memory as a list of sections that each hold
 * name/value pairs. Reading appends sections and pairs to the existing Sections list in the order
 * they appear, rather than replacing it. Writing emits them back in list order. Lookups by section
 * or value name ignore case and return the first match, and GetValue falls back to the caller's
 * default when either lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace KeybindsConfigEditor
{
    public class IniFile
    {
        public List<IniSection> Sections = new List<IniSection>();


        public bool ReadFromFile(string filePath)
        {
            string[] lines = System.IO.File.ReadAllLines(filePath);
            return ReadFromTextBuffer(lines);
        }


        public bool WriteToFile(string filePath)
        {
            StringBuilder str = new StringBuilder();
            if (WriteToTextBuffer(str))
            {
                System.IO.File.WriteAllText(filePath, str.ToString());
                return true;
            }
            return false;
        }


        public bool ReadFromTextBuffer(string[] lines)
        {
            IniSection currentSection = null;
            foreach (string line in lines)
            {
                // A line is a header only if it starts with "[" and ends with "]" exactly, with no
                // trimming, so "[Keys]" gives the section name "Keys".
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = new IniSection(line.Substring(1, line.Length - 2));
                    Sections.Add(currentSection);
                }
                else if (currentSection != null)
                {
                    // Lines before the first header are dropped. Within a section the line is
                    // split at the first "=", so "Jump=Space=1" gives the name "Jump" and the
                    // value "Space=1".
                    int index = line.IndexOf("=");
                    // Requiring index > 0 skips blank lines, lines without "=", and lines starting
                    // with "=". Whitespace around names and values is kept.
                    if (index > 0)
                    {
                        currentSection.Values.Add(new IniValue(line.Substring(0, index), line.Substring(index + 1)));
                    }
                }
            }
            return true;
        }


        public bool WriteToTextBuffer(StringBuilder buffer)
        {

             for (int i = 0; i < Sections.Count; ++i)
             {
                    IniSection section = Sections[i];
                    // Null entries in Sections are skipped, so they never produce an empty header.
                    if (section != null)
                    {
                            buffer.Append("[");
                            buffer.Append(section.Name);
                            buffer.Append("]");

                            buffer.AppendLine("");

                            for (int j = 0; j < section.Values.Count; ++j)
                            {
                                IniValue value = section.Values[j];

                                buffer.Append(value.Name);
                                buffer.Append("=");
                                buffer.Append(value.Value);

                                buffer.AppendLine("");
                            }

                            // The blank line after each section's pairs separates it from the next
                            // header.
                            buffer.AppendLine("");
                    }
             }

             return true;
        }

        

        public IniSection FindSectionByName(string sectionName)
        {
            foreach (IniSection section in Sections)
            {
                // Duplicate section names are all kept, but only the first one can be found here.
                if (String.Compare(section.Name, sectionName, true) == 0)
                {
                    return section;
                }
            }
            return null;
        }


        public string GetValue(string sectionName, string valueName, string defaultValue)
        {
            IniSection section = FindSectionByName(sectionName);
            if (section != null)
            {
                IniValue value = section.FindValueByName(valueName);
                if (value != null)
                {
                    return value.Value;
                }
            }
            return defaultValue;
        }
    }

    public class IniSection
    {
        public string Name;
        public List<IniValue> Values = new List<IniValue>();

        public IniSection(string name)
        {
            Name = name;
        }

        public IniValue FindValueByName(string valueName)
        {
            foreach (IniValue value in Values)
            {
                // As with sections, duplicate value names make every later one unreachable through
                // this lookup.
                if (String.Compare(value.Name, valueName, true) == 0)
                {
                    return value;
                }
            }
            return null;
        }


        public override string ToString()
        {
            return "[" + Name + "]";
        }
    }

    public class IniValue
    {
        public string Name;
        public string Value;

        public IniValue(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
