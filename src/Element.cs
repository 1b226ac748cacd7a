/*
 * Bundles an element's type text, numeric id and argument XML nodes, set together by the
 * constructor and left publicly settable afterward.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public class Element
    {
        public string Type { get; set; }
        public int Id { get; set; }
        public IEnumerable<XElement> Args { get; set; }

        public Element(String Type, int Id, IEnumerable<XElement> args)
        {
            this.Type = Type;
            this.Id = Id;
            this.Args = args;
        }
    }
}
