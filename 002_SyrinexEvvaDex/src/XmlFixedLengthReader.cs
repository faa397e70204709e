using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Syrinex.EvvaDex {

    /// <summary>
    /// Reads an XML fixed-length document based on an XML Schema (XSD).
    /// </summary>
    public class XmlFixedLengthReader : XmlReader {

        #region Instance Fields

        /// <summary>
        /// Frames indicating where in the XSD we are.
        /// </summary>
        private ArrayList _frames = new ArrayList();

        /// <summary>
        /// Used to find the next choice element based on any number of criteria.
        /// </summary>
        private XmlFixedReaderChoiceDelegate _chooser;

        /// <summary>
        /// The text reader to read data from.
        /// </summary>
        private TextReader _reader;

        /// <summary>
        /// The loaded XSD.
        /// </summary>
        private XmlSchema _schema;

        /// <summary>
        /// Chunk that buffers partially parsed data until we have a complete parsable chunk.
        /// </summary>
        private String _parseChunk;

        /// <summary>
        /// The value of the element, attribute or text node.
        /// </summary>
        private String _value;

        /// <summary>
        /// The node type at the current position.
        /// </summary>
        private XmlNodeType _nodeType;

        /// <summary>
        /// The name of the element or attribute at the current position.
        /// </summary>
        private string _name;

        /// <summary>
        /// The read state of the reader.
        /// </summary>
        private ReadState _readState;

        /// <summary>
        /// The frame that needs to be released.
        /// </summary>
        private int _releaseCounter;

        /// <summary>
        /// The current depth.
        /// </summary>
        private int _depth;

        #endregion

        #region Instance Properties

        /// <summary>
        /// Gets the name of the current node, including prefix.
        /// </summary>
        public override String Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the value of the current node.
        /// </summary>
        public override String Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets the number of attributes in the current element.
        /// </summary>
        public override int AttributeCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the base URI of the node being read for resolving relative URIs.
        /// </summary>
        public override String BaseURI
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Gets the depth of the current node in the XML document.
        /// </summary>
        public override int Depth
        {
            get
            {
                if (_depth < 1)
                {
                    return 0;
                }
                else
                {
                    return _depth - 1;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not you have reached the end of the input stream.
        /// </summary>
        public override bool EOF
        {
            get
            {
                if (_parseChunk != null && _parseChunk.Length > 0)
                {
                    return false;
                }
                else
                {
                    int next = _reader.Peek();
                    return (next == -1);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the current node has a value.
        /// </summary>
        public override bool HasValue
        {
            get
            {
                return (_frames.Count > 0 && ((ScanFrame)_frames[_frames.Count - 1]).Value != null && ((ScanFrame)_frames[_frames.Count - 1]).State == ScanState.Body);
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the current node is an attribute that was generated from the default value defined in the DTD or schema.
        /// </summary>
        public override bool IsDefault
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the current node is an empty element.
        /// </summary>
        public override bool IsEmptyElement
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the name of the current node without the namespace prefix.
        /// </summary>
        public override String LocalName
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the namespace URN (as defined in the W3C Namespace specification) of the node on which the reader is positioned.
        /// </summary>
        public override String NamespaceURI
        {
            get
            {
                if (_schema != null)
                {
                    return _schema.TargetNamespace;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the XmlNameTable associated with this implementation.
        /// </summary>
        public override XmlNameTable NameTable
        {
            get { return _nt; }
        }

        /// <summary>
        /// Gets the type of the current node.
        /// </summary>
        public override XmlNodeType NodeType
        {
            get { return _nodeType; }
        }

        /// <summary>
        /// Gets the namespace prefix associated with the current node.
        /// </summary>
        public override String Prefix
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Gets the quotation mark character used to enclose the value of an attribute node.
        /// </summary>
        public override Char QuoteChar
        {
            get { return '\"'; }
        }

        /// <summary>
        /// Gets the state of the reader.
        /// </summary>
        public override ReadState ReadState
        {
            get { return _readState; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the value of the attribute with the specified index.
        /// </summary>
        public override String this[int i]
        {
            get { return null; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the value of the attribute with the specified name.
        /// </summary>
        public override String this[String name]
        {
            get { return null; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the value of the attribute with the specified Name and NamespaceURI.
        /// </summary>
        public override String this[String name, String namespaceURI]
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the current xml:space scope.
        /// </summary>
        public override XmlSpace XmlSpace
        {
            get { return XmlSpace.Default; }
        }

        /// <summary>
        /// Gets the current xml:lang scope.
        /// </summary>
        public override String XmlLang
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Used to atomize the element and attribute names when NameTable is null.
        /// </summary>
        private NameTable _nt = new NameTable();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of XmlFixedLengthReader.
        /// </summary>
        /// <param name="reader">The text reader to read the XML from.</param>
        /// <param name="schema">The XML schema (XSD) that describes the XML.</param>
        public XmlFixedLengthReader(TextReader reader, XmlSchema schema)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(ResourceTable.GetString("Null_Reader"));
            }

            if (schema == null)
            {
                throw new ArgumentNullException(ResourceTable.GetString("Null_Schema"));
            }

            _reader = reader;
            _schema = schema;
            _schema.Compile(null);

            foreach (XmlSchemaElement element in schema.Elements.Values)
            {
                ScanFrame frame = new ScanFrame(reader, _schema, element, _chooser);
                _frames.Add(frame);
            }

            if (_frames.Count > 1)
            {
                throw new InvalidOperationException(ResourceTable.GetString("Schema_Invalid_No_Root"));
            }
        }

        /// <summary>
        /// Creates a new instance of XmlFixedLengthReader.
        /// </summary>
        /// <param name="reader">The text reader to read the XML from.</param>
        /// <param name="schema">The XML schema (XSD) that describes the XML.</param>
        /// <param name="chooser">A delegate to a function that chooses the correct element amongst a number of choices.</param>
        public XmlFixedLengthReader(TextReader reader, XmlSchema schema, XmlFixedReaderChoiceDelegate chooser) {
            if (reader == null) {
                throw new ArgumentNullException(ResourceTable.GetString("Null_Reader"));
            }

            if (schema == null) {
                throw new ArgumentNullException(ResourceTable.GetString("Null_Schema"));
            }

            _reader = reader;
            _schema = schema;
            _chooser = chooser;
            _schema.Compile(null);

            foreach (XmlSchemaElement element in schema.Elements.Values) {
                ScanFrame frame = new ScanFrame(reader, _schema, element, _chooser);
                _frames.Add(frame);
            }

            if (_frames.Count > 1) {
                throw new InvalidOperationException(ResourceTable.GetString("Schema_Invalid_No_Root"));
            }
        }

        #endregion

        #region Instance Methods

        public override void Close()
        {
            _readState = ReadState.Closed;
        }

        public override String GetAttribute(String name) { return null; }

        public override bool MoveToAttribute(String name) { return false; }

        public override void ResolveEntity() { throw new InvalidOperationException(); }

        public override String GetAttribute(int i) { return null; }

        public override String GetAttribute(String name, String namespaceURI) { return null; }

        public override String LookupNamespace(String prefix) { return null; }

        public override void MoveToAttribute(int i) { }

        public override bool MoveToAttribute(String name, String ns) { return false; }

        public override bool MoveToElement() {
            if (_frames.Count > 0) {
                return true;
            } else {
                return false;
            }
        }

        public override bool MoveToFirstAttribute() { return false; }

        public override bool MoveToNextAttribute() { return false; }

        public override bool ReadAttributeValue() { return false; }

        public override String ReadOuterXml() {
            return ReadXml(true);
        }

        public override String ReadInnerXml() {
            return ReadXml(false);
        }

        public override bool Read()
        {
            if (_frames.Count == 0)
            {
                return false;
            }

            _readState = ReadState.Interactive;

            if (((ScanFrame)_frames[_frames.Count - 1]).Value == null)
            {
                if (!Scan())
                {
                    return false;
                }
            }

            ScanFrame frame = null;
            frame = (ScanFrame)_frames[_releaseCounter];
            while (!frame.IsElement)
            {
                _releaseCounter++;
                frame = (ScanFrame)_frames[_releaseCounter];
            }

            if (frame.State == ScanState.Start)
            {
                if (_nodeType != XmlNodeType.EndElement)
                {
                    _depth++;
                }

                _name = frame.Name;
                _value = null;
                _nodeType = XmlNodeType.Element;

                frame.State = ScanState.Body;

                if (frame.Value == null)
                {
                    _releaseCounter++;
                }
            }
            else if (frame.State == ScanState.Body && frame.Value != null)
            {
                _depth++;

                _name = null;
                _value = frame.Value;
                _nodeType = XmlNodeType.Text;

                frame.State = ScanState.End;
            }
            else
            {
                _depth--;

                _name = frame.Name;
                _value = null;
                _nodeType = XmlNodeType.EndElement;

                frame.NumberRead++;
                frame.State = ScanState.Start;
                frame.ResetIndex();
                frame.Value = null;
                _releaseCounter++;
            }

            return true;
        }

        private String ReadXml(bool includeRoot) {
            String result = String.Empty;

            while (Read()) {
                if (NodeType == XmlNodeType.Element) {
                    if (Depth == 0 || (!includeRoot && Depth == 1)) {
                        result += String.Format("<{0} xmlns=\"{1}\">", LocalName, NamespaceURI);
                    } else {
                        result += String.Format("<{0}>", LocalName);
                    }
                } else if (NodeType == XmlNodeType.Text) {
                    result += Value;
                } else if (NodeType == XmlNodeType.EndElement) {
                    if (Depth > 0 || (Depth == 0 && includeRoot)) {
                        result += String.Format("</{0}>", LocalName);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Scans the schema until it finds the next element that needs value.
        /// </summary>
        /// <returns>Returns true if it found another value, false if EOF.</returns>
        private bool Scan()
        {
            while (true)
            {
                //if we got here and the schema stack is empty then EOF.
                if (_frames.Count == 0)
                {
                    _readState = ReadState.EndOfFile;
                    return false;
                }

                //work with the last schema object in the stack.
                ScanFrame current = (ScanFrame)_frames[_frames.Count - 1];

                //have we specified enough occurrences of the current element?
                if (current.IsMinOccursSatisfied)
                {
                    _frames.Remove(current);
                    if (_frames.Count == 0)
                    {
                        _readState = ReadState.EndOfFile;
                    }
                    else
                    {
                        ((ScanFrame)_frames[_frames.Count - 1]).ChildElementParsed();
                    }
                    _releaseCounter--;
                    continue;
                }

                //get the next child element.
                if (current.HasChildren)
                {
                    XmlSchemaObject next = current.NextChildObject();

                    //if there are no more children and we are an element rather than a group
                    //then the element is complete, otherwise start over.
                    if (next == null)
                    {
                        if (current.IsElement)
                        {
                            _releaseCounter--;
                            return true;
                        }
                        else
                        {
                            current.NumberRead++;
                            continue;
                        }
                    }

                    //push the new frame onto the stack to scan further.
                    ScanFrame frame = new ScanFrame(_reader, _schema, next, _chooser);
                    _frames.Add(frame);
                    continue;
                }

                //read text value of child element if it exists
                if (current.Parse(ref _parseChunk))
                {
                    return true;
                }

                //Delete the frame to keep the NumberNeeded and NumberRead properties in sync
                //so when we kick back up to the parent, we don't move on too fast.
                bool IsMinOccursSatisfied = current.IsMinOccursSatisfied;
                ScanFrame currentFrame = (ScanFrame) _frames[_frames.Count - 1];
                _frames.Remove(currentFrame);
                if (!IsMinOccursSatisfied)
                {
                    while (_frames.Count > 0)
                    {
                        currentFrame = (ScanFrame) _frames[_frames.Count - 1];
                        if ((currentFrame.IsChoice && !currentFrame.IsChoiceMade) || currentFrame.IsMinOccursSatisfied)
                        {
                            break;
                        }
                        _frames.Remove(currentFrame);
                    }
                }
            }
        }

        /// <summary>
        /// Converts an XML document to a fixed length string.
        /// </summary>
        /// <param name="vReader">The reader to use to create the string.</param>
        /// <returns>The XML converted to a fixed-length string.</returns>
        public static string XmlToFixedLength(XmlValidatingReader vReader) {
            if(vReader == null) {
                throw new ArgumentNullException("vReader");
            }

            string returnValue = string.Empty;
            int length = -1;
            char paddingStyle = ' ';
            bool hasValue = false;

            while(vReader.Read()) {
                if(vReader.NodeType == XmlNodeType.Element) {
                    length = -1;
                    XmlSchemaSimpleType type = vReader.SchemaType as XmlSchemaSimpleType;
                    if(type != null) {
                        while (type != null) {
                            XmlSchemaSimpleTypeRestriction restriction = type.Content as
XmlSchemaSimpleTypeRestriction;
                            if (restriction == null) {
                                break;
                            }
                            foreach(XmlSchemaObject o in restriction.Facets) {
                                if(o is XmlSchemaMaxLengthFacet) {
                                    length = Convert.ToInt32(((XmlSchemaMaxLengthFacet) o).Value);
                                    paddingStyle = ' ';
                                    break;
                                } else if(o is XmlSchemaTotalDigitsFacet) {
                                    length = Convert.ToInt32(((XmlSchemaTotalDigitsFacet) o).Value);
                                    paddingStyle = '0';
                                    break;
                                }
                            }
                            if (length != -1) {
                                break;
                            }
                            type = type.BaseXmlSchemaType as XmlSchemaSimpleType;
                        }
                    }
                    if(vReader.IsEmptyElement) {
                        if(length > 0 && paddingStyle == ' ') {
                            returnValue += string.Empty.PadRight(length, paddingStyle);
                        } else if(length > 0 && paddingStyle == '0') {
                            returnValue += string.Empty.PadLeft(length, paddingStyle);
                        } else {
                            returnValue += string.Empty;
                        }
                    } else {
                        hasValue = true;
                    }
                } else if(hasValue && vReader.NodeType == XmlNodeType.Text) {
                    hasValue = false;

                    if(length > 0 && paddingStyle == ' ') {
                        returnValue += vReader.Value.PadRight(length, paddingStyle);
                    } else if(length > 0 && paddingStyle == '0') {
                        returnValue += vReader.Value.PadLeft(length, paddingStyle);
                    } else {
                        returnValue += vReader.Value;
                    }
                }
            }

            return returnValue;
        }
        #endregion

        #region ScanState Enumeration

        /// <summary>
        /// Scanning the schema element is a three-step process where we need to know where we are.
        /// </summary>
        private enum ScanState
        {
            /// <summary>
            /// Starting at the schema element, probably generate a start respect event.
            /// </summary>
            Start,

            /// <summary>
            /// Scanning the body of the element and it's children, probably generate a body event.
            /// </summary>
            Body,

            /// <summary>
            /// Ending the element, probably generate an end respect event.
            /// </summary>
            End
        }

        #endregion

        #region class ScanFrame

        /// <summary>
        /// Represents the nesting of schema objects as we drill down the hierarchy for this XmlFixedLengthReader.
        /// </summary>
        private class ScanFrame
        {
            #region Instance Fields

            /// <summary>
            /// Used to find the next choice element based on any number of criteria.
            /// </summary>
            private XmlFixedReaderChoiceDelegate _chooser;

            /// <summary>
            /// Tells us if our schema object is a choice element.
            /// </summary>
            private bool _isChoice;

            /// <summary>
            /// When _chooser is null, this is 0.  If the _chooser delegate has a value then this
            /// will be the index of the child object for the schema that we should choose first.
            /// </summary>
            private int _startIndex;

            /// <summary>
            /// The index of the child schema object that we should choose next, when we run out of
            /// children, we've read this frame completely.
            /// </summary>
            private int _index;

            /// <summary>
            /// The number of items that we've read of this choice item.
            /// </summary>
            public int NumberRead;

            /// <summary>
            /// The number of items that we need to read of this choice item.
            /// </summary>
            private int _numNeeded = -1;

            /// <summary>
            /// The text reader that we are reading from, passed to us by the xml fixed length reader.
            /// </summary>
            private TextReader _reader;

            /// <summary>
            /// The schema that we are currently at in the reading process.
            /// </summary>
            private XmlSchema _schema;

            /// <summary>
            /// The state that we are currently in for this schema item.
            /// </summary>
            public ScanState State;

            /// <summary>
            /// If the schema item is a value that we can read, then the value will be set when the item is ready for reading.
            /// </summary>
            public string Value;

            /// <summary>
            /// The schema item this frame is working with.
            /// </summary>
            private XmlSchemaObject _schemaObject;

            /// <summary>
            /// The collection of children objects that we should read from.
            /// </summary>
            private XmlSchemaObjectCollection _children;

            /// <summary>
            /// Keep track of if we have an element in a choice so we can ignore the rest.
            /// </summary>
            private bool _choiceMade;

            #endregion

            #region Instance Properties

            /// <summary>
            /// Informs the caller of the total number of items that we should read from some XmlSchemaObject.
            /// </summary>
            public int NumberNeeded
            {
                get { return _numNeeded; }
            }

            /// <summary>
            /// Resets the index back to the start index configured for this schema object.
            /// </summary>
            public void ResetIndex()
            {
                _index = _startIndex;
            }

            /// <summary>
            /// Returns true if the NumberRead = NumberNeeded.
            /// </summary>
            public bool IsMinOccursSatisfied
            {
                get { return NumberRead == _numNeeded; }
            }

            #endregion

            #region Constructors

            /// <summary>
            /// Creates a new instance of ScanFrame.
            /// </summary>
            /// <param name="reader">The text reader that we are reading from, passed to use from the xml fixed length reader.</param>
            /// <param name="schema">The xml schema to use to parse the document.</param>
            /// <param name="schemaObject">The schema object to to read from.</param>
            public ScanFrame(TextReader reader, XmlSchema schema, XmlSchemaObject schemaObject, XmlFixedReaderChoiceDelegate chooser)
            {
                _reader = reader;
                _schema = schema;
                _chooser = chooser;
                SchemaObject = schemaObject;
            }

            #endregion

            #region Instance Properties

            /// <summary>
            /// Determines the current xml schema object that we are reading from and sets initial properties.
            /// </summary>
            public XmlSchemaObject SchemaObject
            {
                get { return _schemaObject; }
                set 
                {
                    _schemaObject = value;
                    _isChoice = false;
                    _choiceMade = false;
                    NumberRead = 0;
                    State = ScanState.Start;
                    _startIndex = 0;

                    if (_schemaObject is XmlSchemaElement)
                    {
                        XmlSchemaElement element = (XmlSchemaElement) _schemaObject;
                        _numNeeded = (int) element.MinOccurs;
                        XmlSchemaType type = element.SchemaType;

                        if (type == null && element.SchemaTypeName != XmlQualifiedName.Empty)
                        {
                            type = (XmlSchemaType) _schema.SchemaTypes[element.SchemaTypeName];
                        }

                        if (type != null && type is XmlSchemaComplexType)
                        {
                            XmlSchemaComplexType complexType = (XmlSchemaComplexType) type;
                            XmlSchemaParticle particle = complexType.Particle;

                            if (particle is XmlSchemaChoice)
                            {
                                XmlSchemaChoice choice = (XmlSchemaChoice) particle;
                                _isChoice = true;
                                _children = choice.Items;
                            }

                            if (particle is XmlSchemaSequence)
                            {
                                XmlSchemaSequence seq = (XmlSchemaSequence) particle;
                                _children = seq.Items;
                            }

                            if (particle is XmlSchemaAll)
                            {
                                throw new InvalidOperationException(ResourceTable.GetString("Schema_All_Not_Supported"));
                            }
                        }
                    }
                    else if (_schemaObject is XmlSchemaChoice)
                    {
                        XmlSchemaChoice particle = (XmlSchemaChoice) _schemaObject;
                        _isChoice = true;
                        _children = particle.Items;
                        _numNeeded = (int) particle.MinOccurs;

                        if (_chooser != null) {
                            ArrayList choices = new ArrayList();
                            foreach (XmlSchemaObject o in _children) {
                                if (o is XmlSchemaElement) {
                                    choices.Add(((XmlSchemaElement)o).Name);
                                }
                            }

                            _startIndex = _chooser((string[]) choices.ToArray(typeof(string)));
                        }
                    }
                    else if (_schemaObject is XmlSchemaSequence)
                    {
                        XmlSchemaSequence particle = (XmlSchemaSequence) _schemaObject;
                        _children = particle.Items;
                        _numNeeded = (int) particle.MinOccurs;
                    }

                    _index = _startIndex;
                }
            }

            #endregion

            #region Instance Methods

            /// <summary>
            /// Gets the next child schema object in a group, returning null if none is left.
            /// </summary>
            /// <returns>The next schema object in the group, or null if none exist.</returns>
            public XmlSchemaObject NextChildObject()
            {
                while (_index < _children.Count)
                {
                    if (_children[_index] is XmlSchemaElement || _children[_index] is XmlSchemaChoice || _children[_index] is XmlSchemaSequence)
                    {
                        break;
                    }
                    else
                    {
                        _index++;
                    }
                }

                if (_index < _children.Count)
                {
                    return _children[_index++];
                }
                else
                {
                    if (_isChoice && !_choiceMade)
                    {
                        throw new Exception(ResourceTable.GetString("Schema_Ambiguous_Choice"));
                    }
                    return null;
                }
            }

            /// <summary>
            /// Tells the caller if there are children to read from or not.
            /// </summary>
            public bool HasChildren
            {
                get { return _children != null && _children.Count > 0; }
            }

            /// <summary>
            /// Returns true if our schema object is an element, otherwise we are a group.
            /// </summary>
            public bool IsElement
            {
                get { return _schemaObject is XmlSchemaElement; }
            }

            /// <summary>
            /// Tells the caller if our current schema object is a choice.
            /// </summary>
            public bool IsChoice
            {
                get { return _isChoice; }
            }

            /// <summary>
            /// Gets the name of the schema element if our schema object is an element.
            /// </summary>
            public string Name
            {
                get
                {
                    XmlSchemaElement element = _schemaObject as XmlSchemaElement;
                    if (element != null)
                    {
                        return element.Name;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Pulls the value from the text reader if this schema object was an element type.
            /// </summary>
            /// <param name="parseChunk">Holds partially parsed data between calls to Parse if more data is required to get a complete parsable chunk.</param>
            public bool Parse(ref string parseChunk)
            {
                StringBuilder parsed = new StringBuilder(parseChunk);
                XmlSchemaElement element = _schemaObject as XmlSchemaElement;

                if (element == null)
                {
                    throw new InvalidOperationException(ResourceTable.GetString("Schema_Invalid_Parse"));
                }

                XmlSchemaSimpleType type = element.SchemaType as XmlSchemaSimpleType;
                if (type == null && element.SchemaTypeName != XmlQualifiedName.Empty)
                {
                    type = (XmlSchemaSimpleType) _schema.SchemaTypes[element.SchemaTypeName];
                }
                if(type == null) {
                    return false;
                }
                int length = -1;
                XmlSchemaSimpleType t = type;
                while(t != null) {
                    XmlSchemaSimpleTypeRestriction restriction = t.Content as XmlSchemaSimpleTypeRestriction;
                    if(restriction == null) {
                        break;
                    }
                    foreach(XmlSchemaObject o in restriction.Facets) {
                        if(o is XmlSchemaMaxLengthFacet) {
                            length = Convert.ToInt32(((XmlSchemaMaxLengthFacet) o).Value);
                            break;
                        } else if(o is XmlSchemaTotalDigitsFacet) {
                            length = Convert.ToInt32(((XmlSchemaTotalDigitsFacet) o).Value);
                            break;
                        }
                    }
                    if (length != -1) {
                        break;
                    }
                    t = t.BaseXmlSchemaType as XmlSchemaSimpleType;
                }
                if (length == -1) {
                    parsed.Append(_reader.ReadToEnd());
                    parseChunk = parsed.ToString();
                } else if (parsed.Length < length) {
                    int r = length - parsed.Length;
                    char[] chunk = new char[r];
                    int c = _reader.Read(chunk, 0, r);
                    parsed.Append(chunk, 0, c);
                    parseChunk = parsed.ToString();
                    if (c != r) {
                        return false;
                    }
                }
                try {
                    Value = type.Datatype.ParseValue(parseChunk, new NameTable(), null).ToString();
                    parseChunk = null;
                    return true;
                } catch {
                    Value = null;
                    return false;
                }
            }

            /// <summary>
            /// Tells if the choice has made (basically if we are done with this frame).
            /// </summary>
            public bool IsChoiceMade
            {
                get { return _choiceMade; }
            }

            /// <summary>
            /// Flags that the caller has completed parsing the element.  Used to shortcut choices.
            /// </summary>
            public void ChildElementParsed()
            {
                if (_isChoice)
                {
                    _index = _children.Count;
                    _choiceMade = true;
                }
            }

            #endregion
        }

        #endregion
    }
}
