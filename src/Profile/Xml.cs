/*
 * Keeps profile entries in the XML file at Name and holds no document between calls: GetValue
 * loads the whole file for each read, and SetValue loads, edits and saves it for each write. Both
 * methods find entries through FindEntry, which matches sections and entries by their name
 * attributes.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CAN_Master.Profile
{
    /// <summary>
    /// A profile kept as XML: &lt;profile&gt;&lt;section name=".."&gt;&lt;entry name=".."&gt;value&lt;/entry&gt;&lt;/section&gt;&lt;/profile&gt;.
    /// Every SetValue saves the file.
    /// </summary>
    public class Xml : Profile
    {
        public override object GetValue(string section, string entry)
        {
            // An unset Name or a file not yet written reads as a missing entry instead of
            // throwing.
            if (string.IsNullOrEmpty(Name) || !File.Exists(Name))
            {
                return null;
            }

            XElement element = FindEntry(XDocument.Load(Name).Root, section, entry);
            return element?.Value;
        }

        public override void SetValue(string section, string entry, object value)
        {
            XDocument document = File.Exists(Name) ? XDocument.Load(Name) : new XDocument(new XElement("profile"));
            XElement sectionElement = document.Root.Elements("section").FirstOrDefault(s => (string)s.Attribute("name") == section);
            if (sectionElement == null)
            {
                sectionElement = new XElement("section", new XAttribute("name", section));
                document.Root.Add(sectionElement);
            }

            XElement entryElement = FindEntry(document.Root, section, entry);
            // The section added above stays even when the value is null, so SetValue("a", "b",
            // null) on a new file saves an empty section named "a".
            if (value == null)
            {
                entryElement?.Remove();
            }
            else
            {
                if (entryElement == null)
                {
                    entryElement = new XElement("entry", new XAttribute("name", entry));
                    sectionElement.Add(entryElement);
                }

                // Values are stored as their ToString text, so GetValue gives back a string: an
                // int 5 returns as "5".
                entryElement.Value = value.ToString();
            }

            document.Save(Name);
        }

        private static XElement FindEntry(XElement root, string section, string entry)
        {
            // Searches every section with that name and returns the first matching entry, or null
            // when none matches.
            return root.Elements("section").Where(s => (string)s.Attribute("name") == section)
                .Elements("entry").FirstOrDefault(e => (string)e.Attribute("name") == entry);
        }
    }
}
