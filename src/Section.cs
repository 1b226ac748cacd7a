/*
 * Describes a named, numbered section with its element XML nodes and a completion flag kept as
 * text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public class Section
    {
        public String Name { get; set; }
        public int Id { get; set; }
        public String Completed { get; set; }
        public IEnumerable<XElement> Elements { get; set; }

        public Section() {}

        public void setCompleted(Boolean value)
        {
            // Stores text, so true becomes "True"; until this is called, Completed stays null.
            Completed = value.ToString();
        }

        public String getCompleted()
        {
            return Completed;
        }
    }
}
