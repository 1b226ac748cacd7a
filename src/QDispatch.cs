using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Linq;

namespace SilverlightApplication6
{
    // This class reads the xml file passed to it and extracts the individual questions to be used in creating the
    // whole test.  
    public class QDispatch
    {
        private int currentIndex = 0;           // Allows the individual sections to be broken up and presented in turn
        private int elementIndex = -1;          // Allows the individual elements within the sections to be presented in turn
        private int numSections;
        private int lastCompletedSectionID;
        private List<Section> theSections = null;  //Contains the sections of the xml file - presented in turn
        StringReader str_reader;                 // Will contain the data being passed to this class
        string Xml;
        string versionNumber;

        public QDispatch()
        {
            numSections = 0;
            lastCompletedSectionID = 0;            
        }

        // Is passed in an xml file as a string datatype - reads into xml variable.  This then builds an IEnumerable
        // which contains all the sections.  This then needs to be converted into a list to allow us to progress
        // through them sequentially.  Also checks version number to determine legacy compliance
        public void loadQuestions(string XmlTemp)
        {
            Xml = XmlTemp;
            str_reader = new StringReader(Xml);

            XDocument xdoc = XDocument.Load(str_reader);
            IEnumerable<Section> sections = null;
            // A missing version attribute makes the lookup throw, so such documents are treated as
            // version "1"; getXML writes this value back out.
            try { versionNumber = xdoc.Root.Attribute("version").Value; }
            catch { versionNumber = "1"; }
            // Each section is built only from its title, id and completed attributes. If any of
            // these is missing, or id is not an integer, loading throws.
            sections = from section in xdoc.Descendants("section")
                       select new Section
                       {
                           Name = section.Attribute("title").Value,
                           Id = int.Parse(section.Attribute("id").Value),
                           Completed = section.Attribute("completed").Value,
                           Elements = section.Descendants("element")
                       };
            // The query is lazy and would build new Section objects on every pass. Materialising
            // it keeps Completed changes.
            theSections = sections.ToList<Section>();
            // Resumes at the first section whose completed flag is exactly "false".
            findPosition();
        }

        /// <summary>
        /// Marks every section before currentIndex as not completed and moves back to the first
        /// section. If currentIndex is 0, every section is reset. For example, with currentIndex 3,
        /// sections 0 to 2 are reset.
        /// </summary>
        public void dePopulate()
        {
            try
            {
                if (currentIndex == 0)
                {
                    currentIndex = theSections.Count();
                }
                for (int i = 0; i < currentIndex; i++)
                {
                    theSections.ElementAt(i).Completed = "false";
                }
                currentIndex = 0;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        // Takes as input the xml passed from the html and determines whether or not the test has been partially
        // completed.  Doesn't do anything with the xml just checks the complete flag.  Returns an integer value so
        // that controller can determine which control to initially present.
        public int testForCompletion(string Xml)
        {
            // numSections and lastCompletedSectionID are set only by the constructor, so repeated
            // calls on one instance add to earlier counts.
            str_reader = new StringReader(Xml);

            XmlReader reader = XmlReader.Create(str_reader);
            bool emptyFound = false;
            while (reader.Read())
            {                
                // Name matches both the start and end tag of a section. End tags have no completed
                // attribute, so only start tags change the completed count.
                if (reader.Name == "section")
                {
                    numSections++;
                    string completed = reader.GetAttribute("completed");
                    if (completed == "true"){
                        lastCompletedSectionID++;
                        // A completed section after an incomplete one gives code 3.
                        if (emptyFound)
                        {
                            return 3;
                        }
                    }
                    else if (completed == "false"){
                        emptyFound = true;
                    }
                }

            }
            // Each section was counted twice, once for its start tag and once for its end tag. For
            // example, 8 matches gives 4 sections.
            numSections = (int)Math.Floor((double)(numSections / 2));
            // Code 2 means all sections are completed, 1 means some are, and 0 means none are.
            if (lastCompletedSectionID == numSections)
                return 2;
            else if (lastCompletedSectionID != 0)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// This relies on the counts from testForCompletion. For example, 3 of 4 sections completed
        /// gives 75.
        /// </summary>
        public int getInitialPercentage()
        {
            return (int)(((double)lastCompletedSectionID / (double)numSections) * 100);
        }

        /// <summary>
        /// elementIndex is the position of the element on screen, so the first element shows 0. For
        /// example, index 2 of 5 elements gives 40.
        /// </summary>
        public int sectionPercentageComplete()
        {
            return (int)(((double)elementIndex / (double)theSections.ElementAt(currentIndex).Elements.Count()) * 100);
        }

        public string currentSection()
        {
            return theSections.ElementAt(currentIndex).Name;
        }
        
        // A call to the next element will either present the next question in the same section.  If this is the end
        // of the section then it must mark the section as completed and then call the next section.  If this has finished
        // the entire document then it returns null
        public Element nextElement()
        {
            XElement result = null;
            // elementIndex starts at -1, so the first call gives element 0.
            elementIndex++;
            while (result == null)
            {
                if (currentIndex < theSections.Count())
                {
                    if (elementIndex < theSections.ElementAt(currentIndex).Elements.Count())
                    {
                        result = theSections.ElementAt(currentIndex).Elements.ElementAt(elementIndex);
                    }
                    else
                    {
                        // When a section runs out, it is marked completed and the loop moves to
                        // the next one. An empty section is therefore marked and skipped.
                        sectionCompleted();
                        currentIndex++;
                        elementIndex = 0;
                    }
                }
                else{ return null; }
            }

            // Every element needs type and id attributes. All of its nested nodes are passed on as
            // the options.
            Element theElement = new Element(result.Attribute("type").Value, int.Parse(result.Attribute("id").Value), result.Descendants());
            return theElement;
        }

        // Takes as a parameter the user response and inserts it into the most recently called element
        public void putResponse(string Response)
        {
            // This acts on the element last returned by nextElement. Every response child gets the
            // value, and an element without one records nothing.
            XElement result = theSections.ElementAt(currentIndex).Elements.ElementAt(elementIndex);
            for (int i = 0; i < result.Elements().Count(); i++)
            {
                if (result.Elements().ElementAt(i).Name.LocalName == "response")
                {
                    result.Elements().ElementAt(i).Value = Response;
                }
            }


        }

        private void sectionCompleted()
        {
            theSections.ElementAt(currentIndex).Completed = "true";
        }

        private void findPosition()
        {
            int i = 0;
            int size = theSections.Count();
            while (i < size)
            {
                if (theSections.ElementAt(i).Completed == "false")
                {
                    currentIndex = i;
                    return;
                }
                i++;
            }
        }

        // This routine reconstitutes the xml file for passing back as input to the rest of the code, particularly the
        // submit function.  By reformatting the xml in this way it is more simple to deal with the non-legacy sections
        public string getXML(bool end)
        {
            // With a TextWriter target, the XML declaration takes its encoding from the writer, so
            // the writer itself is given UTF-8.
            StringWriter sw = new StringWriterWithEncoding(Encoding.UTF8);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(true);
            settings.ConformanceLevel = ConformanceLevel.Document;
            XmlWriter xw = XmlWriter.Create(sw, settings);

            xw.WriteStartElement("root");
            if (end)
            {
                xw.WriteAttributeString("testComplete", "true");
            }
            else
            {
                xw.WriteAttributeString("testComplete", "false");
            }
            xw.WriteAttributeString("version", versionNumber);
            for (int i = 0; i < theSections.Count(); i++)
            {
                xw.WriteStartElement("section");
                xw.WriteAttributeString("id", theSections.ElementAt(i).Id.ToString());
                xw.WriteAttributeString("title", theSections.ElementAt(i).Name);
                xw.WriteAttributeString("completed", theSections.ElementAt(i).Completed);
                for (int j = 0; j < theSections.ElementAt(i).Elements.Count(); j++)
                {
                    // The section's elements are copied with all their attributes.
                    xw.WriteStartElement(theSections.ElementAt(i).Elements.ElementAt(j).Name.ToString());
                    for (int k = 0; k < theSections.ElementAt(i).Elements.ElementAt(j).Attributes().Count(); k++)
                    {
                        xw.WriteAttributeString(theSections.ElementAt(i).Elements.ElementAt(j).Attributes().ElementAt(k).Name.ToString(),
                           theSections.ElementAt(i).Elements.ElementAt(j).Attributes().ElementAt(k).Value);
                    }
                    // Each child is written as its name and text only. Its attributes and inner
                    // markup are not written.
                    for (int k = 0; k < theSections.ElementAt(i).Elements.ElementAt(j).Elements().Count(); k++)
                    {
                        xw.WriteStartElement(theSections.ElementAt(i).Elements.ElementAt(j).Elements().ElementAt(k).Name.ToString());
                        xw.WriteString(theSections.ElementAt(i).Elements.ElementAt(j).Elements().ElementAt(k).Value);
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
            }
            // This also closes the open root element.
            xw.WriteEndDocument();
            xw.Flush();
            xw.Close();

            return sw.ToString();
        }
    }

}
