/*
 * A StringWriter whose Encoding property reports the encoding given to the constructor instead of
 * the writer's default.
 */
using System.Text;
using System.IO;

namespace SilverlightApplication6 {
    public class StringWriterWithEncoding: StringWriter
    {
    
        public override Encoding Encoding {
            get { return myEncoding; }
        }

        public StringWriterWithEncoding(Encoding encoding) {
            myEncoding = encoding;
        }

        Encoding myEncoding;
    
    };
}
