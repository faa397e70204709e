/*
 * Reads and writes CaptureRunTransmission objects as XML by plugging custom XmlSerializationReader
 * and XmlSerializationWriter subclasses into an XmlSerializer. The outer serializer hands out
 * either a reader or writer supplied at construction or a fresh CaptureRunTransmissionReader or
 * CaptureRunTransmissionWriter. It routes Deserialize and Serialize to their Read and Write
 * methods. The nested Reader walks the element tree with one Read method per type, compares
 * atomized names from InitIDs by reference, and keeps a paramsRead flag per scalar member so each
 * is taken once. The nested Writer produces that layout and, when writing the items of a run,
 * copies the run's identifiers, dates and counts into every item element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct
{
    /// <summary>
    /// This is a workaround for bug report for CaptureRunTransmissio serializer.
    /// See http://support.microsoft.com/kb/886386/en-us
    /// </summary>
    public class CaptureRunTransmissionSerializer : XmlSerializer
    {
        /// <summary>
        /// Reader that CreateReader hands out when set; while it is null, every CreateReader call
        /// builds a new one.
        /// </summary>
        private CaptureRunTransmissionReader _reader;
        /// <summary>
        /// Writer that CreateWriter hands out when set; while it is null, every CreateWriter call
        /// builds a new one.
        /// </summary>
        private CaptureRunTransmissionWriter _writer;

        /// <summary>
        /// With nothing supplied, both CreateReader and CreateWriter fall back to new instances on
        /// every call.
        /// </summary>
        public CaptureRunTransmissionSerializer()
        {
        }

        /// <summary>
        /// The given reader is returned by every CreateReader call, so one instance serves every
        /// deserialization through this serializer; writing still gets a fresh writer each time.
        /// </summary>
        public CaptureRunTransmissionSerializer(CaptureRunTransmissionReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// The given writer is returned by every CreateWriter call, so one instance serves every
        /// serialization; reading still gets a fresh reader each time.
        /// </summary>
        public CaptureRunTransmissionSerializer(CaptureRunTransmissionWriter writer)
        {
            _writer = writer;
        }

        /// <summary>
        /// Both instances are kept and reused, each for its own direction.
        /// </summary>
        public CaptureRunTransmissionSerializer(CaptureRunTransmissionReader reader, CaptureRunTransmissionWriter writer)
        {
            _reader = reader;
            _writer = writer;
        }

        /// <summary>
        /// The object returned here is what XmlSerializer later passes to Deserialize below, so it
        /// has to be a CaptureRunTransmissionReader to get past that method's type check.
        /// </summary>
        protected override XmlSerializationReader CreateReader()
        {
            if (_reader != null)
            {
                return _reader;
            }

            // No stored reader: a new one is created, so no state carries over between calls.
            return new CaptureRunTransmissionReader();
        }

        /// <summary>
        /// The object returned here is what XmlSerializer later passes to Serialize below, so it
        /// has to be a CaptureRunTransmissionWriter to get past that method's type check.
        /// </summary>
        protected override XmlSerializationWriter CreateWriter()
        {
            if (_writer != null)
            {
                return _writer;
            }

            // No stored writer: a new one is created for this call.
            return new CaptureRunTransmissionWriter();
        }

        /// <summary>
        /// Accepts only a CaptureRunTransmissionReader and returns whatever its Read method yields,
        /// typed as object; the caller casts the result.
        /// </summary>
        protected override object Deserialize(XmlSerializationReader reader)
        {
            if (!(reader is CaptureRunTransmissionReader))
            {
                // The exception message is just the text reader, not a parameter name set through
                // the paramName overload.
                throw new ArgumentException("reader");
            }

            return ((CaptureRunTransmissionReader)reader).Read();
        }

        /// <summary>
        /// Routes the object to CaptureRunTransmissionWriter.Write; o is cast to
        /// CaptureRunTransmission, so any other non-null object type fails with
        /// InvalidCastException before anything is written.
        /// </summary>
        protected override void Serialize(object o, XmlSerializationWriter writer)
        {
            if (!(writer is CaptureRunTransmissionWriter))
            {
                // The exception message is just the text writer.
                throw new ArgumentException("writer");
            }

            ((CaptureRunTransmissionWriter)writer).Write((CaptureRunTransmission)o);
        }

        /// <summary>
        /// Parses the XML layout that Writer produces. Every object Read method takes isNullable,
        /// which lets an xsi:nil element come back as null, and checkType, which makes it inspect
        /// xsi:type. Names are compared by reference against Reader.LocalName and
        /// Reader.NamespaceURI, which only works because InitIDs stored the atomized strings from
        /// the same NameTable.
        /// </summary>
        public class Reader : XmlSerializationReader
        {
            private System.Collections.Hashtable _ImageQualityResultValues;
            /// <summary>
            /// The idN fields below hold atomized names set by InitIDs. Each comparison in this
            /// class is a reference comparison against one of them, so a field left null would
            /// never match and its element would be handed to UnknownNode instead.
            /// </summary>
            private string id14_Items;
            private string id36_Fields;
            private string id26_AnalysisStatus;
            private string id8_CaptureServerName;
            private string id5_IsCancelled;
            private string id17_PhysicalItem;
            private string id43_Level;
            private string id55_Score;
            private string id21_CarLarResults;
            private string id25_ProcessingStage;
            private string id27_ImageQualityResult;
            private string id48_CaptureErrors;
            private string id56_Results;
            private string id49_IsDuplicate;
            private string id1_CaptureRunTransmission;
            private string id3_Id;
            private string id41_CaptureSequence;
            private string id18_CaptureComponentBase;
            private string id42_Stage;
            private string id16_CaptureItemBase;
            private string id19_CaptureItemAnalysis;
            private string id51_Passed;
            private string id13_RunId;
            private string id37_BackBitonalBytes;
            private string id40_FrontGrayscaleBytes;
            private string id57_EngineName;
            private string id39_FrontBitonalBytes;
            private string id46_IqaResults;
            private string id54_Iqa2;
            private string id30_DreamRotation;
            private string id24_AmountType;
            private string id47_RecognitionResults;
            private string id33_ItemTypeName;
            private string id50_Rotation;
            private string id20_AnalysisResult;
            private string id29_string;
            private string id31_ArrayOfChoice1;
            private string id10_TransmissionDate;
            private string id7_CaptureSequenceBase;
            private string id23_DirectClientApplication;
            /// <summary>
            /// Namespace compared on every element and every xsi:type in this reader; a name in any
            /// other namespace falls through to UnknownNode or an unknown-type exception.
            /// </summary>
            private string id2_Item;
            private string id9_ProcessingDate;
            private string id53_Iqa1;
            private string id6_Origin;
            private string id34_Amount;
            private string id4_Created;
            private string id44_Analysis;
            private string id35_UserEdited;
            private string id52_Iqa;
            private string id15_VirtualItem;
            private string id38_BackGrayscaleBytes;
            private string id11_RunItemCount;
            private string id32_RawMicr;
            private string id12_TransmissionItemCount;
            private string id28_ArrayOfString;
            private string id22_ImageQualityResults;
            private string id45_Status;

            /// <summary>
            /// Builds a CaptureRunTransmission from the current element. Children may arrive in any
            /// order: each scalar member is accepted at most once, while Items may appear
            /// repeatedly and all of them feed the same collection. When checkType is set, an
            /// xsi:type naming anything but CaptureRunTransmission in namespace id2_Item throws
            /// before any member is read.
            /// </summary>
            protected virtual CaptureRunTransmission Read1_CaptureRunTransmission(bool isNullable, bool checkType)
            {
                // xsi:nil only yields null when the caller allows it; with isNullable false the
                // nil attribute is not checked here, lands in the attribute loop below, and the
                // element is read as an ordinary one.
                if (isNullable && ReadNull()) return null;
                // GetXsiType is consulted only when checkType is set; callers that have already
                // dispatched on the xsi:type pass false so the check is not repeated.
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    // Exact match only: a subtype named in xsi:type is rejected rather than
                    // dispatched.
                    if ((object)xsiType.Name != (object)id1_CaptureRunTransmission || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                // Members whose elements are absent keep whatever the constructor set.
                CaptureRunTransmission o = new CaptureRunTransmission();
                // Items is made non-null up front, so a document without an Items element, which
                // is what Writer produces for a null collection, still reads back with an empty
                // collection.
                if ((object)(o.Items) == null)
                    o.Items = new CaptureItemCollection();
                CaptureItemCollection a_9 = o.Items;
                // One flag per scalar member, indexed in the order the branches below test them;
                // once a flag is set, a later element with the same name skips its branch and
                // reaches UnknownNode.
                bool[] paramsRead = new bool[12];
                // Attributes carry no data for this type; everything except namespace declarations
                // is reported through UnknownNode rather than mapped to a member.
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        // UnknownNode receives the object being built so handlers can see which
                        // object the stray node belongs to.
                        UnknownNode(o);
                    }
                }
                // Moves back from the last attribute onto the element so IsEmptyElement and
                // ReadStartElement act on the element itself.
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    // A self-closing element has no children; Skip moves past it and the object
                    // returns with its defaults plus the empty Items collection.
                    Reader.Skip();
                    return o;
                }
                // Enters the children; MoveToContent skips whitespace, comments and processing
                // instructions so the loop only sees elements, text or the closing tag.
                Reader.ReadStartElement();
                Reader.MoveToContent();

                // Runs until this element's end tag. Every branch must consume the node it
                // matched, otherwise the loop would see it again; MoveToContent at the bottom then
                // positions on the next meaningful node.
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id3_Id && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // ReadElementString consumes the whole element; ToGuid throws
                            // FormatException for text that is not a GUID, which aborts the entire
                            // read.
                            o.Id = System.Xml.XmlConvert.ToGuid(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && (object)Reader.LocalName == (object)id4_Created && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // ToDateTime is the base-class parser for xsd dateTime text, the
                            // counterpart of the FromDateTime calls in Writer.
                            o.Created = ToDateTime(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && (object)Reader.LocalName == (object)id5_IsCancelled && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // XmlConvert.ToBoolean accepts true, false, 1 and 0; other text throws
                            // FormatException.
                            o.Cancelled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && (object)Reader.LocalName == (object)id6_Origin && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Origin text goes through Read3_DirectClientApplication, so the enum
                            // name must match exactly and case-sensitively; anything else throws.
                            o.Origin = Read3_DirectClientApplication(Reader.ReadElementString());
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && (object)Reader.LocalName == (object)id7_CaptureSequenceBase && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.CaptureSequenceBase = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && (object)Reader.LocalName == (object)id8_CaptureServerName && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Plain string member; an empty element gives an empty string, and a
                            // missing element leaves the default untouched.
                            o.CaptureServerName = Reader.ReadElementString();
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && (object)Reader.LocalName == (object)id9_ProcessingDate && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Parsed the same way as Created; the element written by Writer uses
                            // FromDateTime, so the two sides share one format.
                            o.ProcessingDate = ToDateTime(Reader.ReadElementString());
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && (object)Reader.LocalName == (object)id10_TransmissionDate && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Same dateTime parsing as Created and ProcessingDate.
                            o.TransmissionDate = ToDateTime(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && (object)Reader.LocalName == (object)id11_RunItemCount && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // XmlConvert.ToInt32 throws OverflowException for text outside Int32
                            // range and FormatException for non-numeric text.
                            o.RunItemCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && (object)Reader.LocalName == (object)id12_TransmissionItemCount && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Parsed the same way as RunItemCount; nothing here checks it against
                            // the number of items actually read.
                            o.TransmissionItemCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[9] = true;
                        }
                        else if (!paramsRead[10] && (object)Reader.LocalName == (object)id13_RunId && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // RunId is a GUID like Id; malformed text throws FormatException.
                            o.RunId = System.Xml.XmlConvert.ToGuid(Reader.ReadElementString());
                            paramsRead[10] = true;
                        }
                        else if ((object)Reader.LocalName == (object)id14_Items && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Items has no paramsRead flag, so repeated Items elements all add
                            // into the same collection. An xsi:nil Items element is consumed by
                            // ReadNull and leaves the collection as it was, still empty unless an
                            // earlier Items element filled it.
                            if (!ReadNull())
                            {
                                if ((object)(o.Items) == null)
                                    o.Items = new CaptureItemCollection();
                                // The cast keeps the collection's declared type; entries are added
                                // to the instance held by the run, not to a copy.
                                CaptureItemCollection a_0 = (CaptureItemCollection)o.Items;
                                if (Reader.IsEmptyElement)
                                {
                                    // An empty Items tag adds no entries.
                                    Reader.Skip();
                                }
                                else
                                {
                                    // Enters Items so its children can be dispatched one by one.
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                                    {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                        {
                                            // The child's element name picks the reader:
                                            // VirtualItem and PhysicalItem map straight to their
                                            // types, while a CaptureItemBase element needs an
                                            // xsi:type naming one of them or Read5_CaptureItemBase
                                            // throws. Each is read with isNullable true, so an
                                            // xsi:nil child adds a null entry.
                                            if ((object)Reader.LocalName == (object)id15_VirtualItem && (object)Reader.NamespaceURI == (object)id2_Item)
                                            {
                                                if (a_0 == null) { Reader.Skip(); }
                                                else a_0.Add(Read16_VirtualItem(true, true));
                                            }
                                            else if ((object)Reader.LocalName == (object)id16_CaptureItemBase && (object)Reader.NamespaceURI == (object)id2_Item)
                                            {
                                                // Reached for elements literally named
                                                // CaptureItemBase; the concrete type then comes only
                                                // from xsi:type.
                                                if (a_0 == null) { Reader.Skip(); }
                                                else a_0.Add(Read5_CaptureItemBase(true, true));
                                            }
                                            else if ((object)Reader.LocalName == (object)id17_PhysicalItem && (object)Reader.NamespaceURI == (object)id2_Item)
                                            {
                                                // PhysicalItem children go through
                                                // Read8_PhysicalItem, the only item reader that also
                                                // takes an Analysis element.
                                                if (a_0 == null) { Reader.Skip(); }
                                                else a_0.Add(Read8_PhysicalItem(true, true));
                                            }
                                            else
                                            {
                                                // Unrecognized child elements inside Items are
                                                // passed to UnknownNode with no owning object.
                                                UnknownNode(null);
                                            }
                                        }
                                        else
                                        {
                                            // Text or other non-element content inside Items goes
                                            // the same way.
                                            UnknownNode(null);
                                        }
                                        // Advances past whitespace so the loop test sees the next
                                        // child or the Items end tag.
                                        Reader.MoveToContent();
                                    }
                                    // Closes Items; ReadEndElement expects the end tag at this
                                    // point.
                                    ReadEndElement();
                                }
                            }
                        }
                        else
                        {
                            // Any other child of the run, including a repeat of a scalar already
                            // read, goes to UnknownNode.
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        // Non-element content directly inside the run, such as stray text, is
                        // reported the same way.
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                // Consumes the run's own end tag so the caller resumes after it.
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// CaptureComponentBase cannot be read as itself. Without an xsi:type, or with one
            /// naming CaptureComponentBase, it throws an abstract-type exception. Otherwise
            /// xsi:type picks the concrete reader, called with checkType false because the type has
            /// just been checked. Example: xsi:type PhysicalItem goes to Read8_PhysicalItem.
            /// </summary>
            protected virtual CaptureComponentBase Read2_CaptureComponentBase(bool isNullable, bool checkType)
            {
                // A nil element returns null before the type is considered, so nil components need
                // no xsi:type.
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    if ((object)xsiType.Name == (object)id18_CaptureComponentBase && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        throw CreateAbstractTypeException("CaptureComponentBase", "");
                    }
                    // CaptureItemBase is itself abstract, so this branch only succeeds if
                    // Read5_CaptureItemBase is overridden; as shown it throws, because checkType
                    // false gives it no xsi:type.
                    if ((object)xsiType.Name == (object)id16_CaptureItemBase && (object)xsiType.Namespace == (object)id2_Item)
                        return Read5_CaptureItemBase(isNullable, false);
                    if ((object)xsiType.Name == (object)id15_VirtualItem && (object)xsiType.Namespace == (object)id2_Item)
                        return Read16_VirtualItem(isNullable, false);
                    if ((object)xsiType.Name == (object)id17_PhysicalItem && (object)xsiType.Namespace == (object)id2_Item)
                        return Read8_PhysicalItem(isNullable, false);
                    // CaptureRunTransmission is also accepted where a component is expected.
                    if ((object)xsiType.Name == (object)id1_CaptureRunTransmission && (object)xsiType.Namespace == (object)id2_Item)
                        return Read1_CaptureRunTransmission(isNullable, false);
                    else throw CreateUnknownTypeException(xsiType);
                }
                else throw CreateAbstractTypeException("CaptureComponentBase", "");
            }

            /// <summary>
            /// Maps element text to DirectClientApplication by exact, case-sensitive name. Example:
            /// Merchant gives DirectClientApplication.Merchant, while merchant, or a number such as
            /// 9 that Write3_DirectClientApplication emits for an unnamed value, throws an
            /// unknown-constant exception.
            /// </summary>
            protected virtual DirectClientApplication Read3_DirectClientApplication(string s)
            {
                switch (s)
                {
                    case "Branch": return DirectClientApplication.Branch;
                    case "CaptureApi": return DirectClientApplication.CaptureApi;
                    case "Merchant": return DirectClientApplication.Merchant;
                    case "TestSuite": return DirectClientApplication.TestSuite;
                    default: throw CreateUnknownConstantException(s, typeof(DirectClientApplication));
                }
            }

            /// <summary>
            /// Reads a value whose declared type is object. With checkType set, the xsi:type
            /// chooses the reader: the known classes, enums read from element text, a string array,
            /// or a CaptureItemCollection. A missing xsi:type is read as xsd anyType and an unknown
            /// one by ReadTypedPrimitive. With checkType false the element is consumed and a bare
            /// new object is returned.
            /// </summary>
            protected virtual object Read4_Object(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (checkType)
                {
                    // No xsi:type at all: the base class reads the element as an untyped anyType
                    // value.
                    if (xsiType == null) return ReadTypedPrimitive(new System.Xml.XmlQualifiedName("anyType", "http://www.w3.org/2001/XMLSchema"));
                    // Class types are tried before the enums and arrays; each target reader is
                    // called with checkType false since the type is already settled.
                    if ((object)xsiType.Name == (object)id19_CaptureItemAnalysis && (object)xsiType.Namespace == (object)id2_Item)
                        return Read9_CaptureItemAnalysis(isNullable, false);
                    if ((object)xsiType.Name == (object)id20_AnalysisResult && (object)xsiType.Namespace == (object)id2_Item)
                        return Read12_AnalysisResult(isNullable, false);
                    if ((object)xsiType.Name == (object)id21_CarLarResults && (object)xsiType.Namespace == (object)id2_Item)
                        return Read14_CarLarResults(isNullable, false);
                    if ((object)xsiType.Name == (object)id22_ImageQualityResults && (object)xsiType.Namespace == (object)id2_Item)
                        return Read11_ImageQualityResults(isNullable, false);
                    if ((object)xsiType.Name == (object)id18_CaptureComponentBase && (object)xsiType.Namespace == (object)id2_Item)
                        return Read2_CaptureComponentBase(isNullable, false);
                    if ((object)xsiType.Name == (object)id16_CaptureItemBase && (object)xsiType.Namespace == (object)id2_Item)
                        return Read5_CaptureItemBase(isNullable, false);
                    if ((object)xsiType.Name == (object)id15_VirtualItem && (object)xsiType.Namespace == (object)id2_Item)
                        return Read16_VirtualItem(isNullable, false);
                    if ((object)xsiType.Name == (object)id17_PhysicalItem && (object)xsiType.Namespace == (object)id2_Item)
                        return Read8_PhysicalItem(isNullable, false);
                    if ((object)xsiType.Name == (object)id1_CaptureRunTransmission && (object)xsiType.Namespace == (object)id2_Item)
                        return Read1_CaptureRunTransmission(isNullable, false);
                    // Enum values travel as element text: ReadStartElement enters the element,
                    // ReadString takes its text, and ReadEndElement leaves it.
                    if ((object)xsiType.Name == (object)id23_DirectClientApplication && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Reader.ReadStartElement();
                        object e = Read3_DirectClientApplication(Reader.ReadString());
                        ReadEndElement();
                        return e;
                    }
                    // AmountType text is checked by Read6_AmountType, which throws for unlisted
                    // names.
                    if ((object)xsiType.Name == (object)id24_AmountType && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Reader.ReadStartElement();
                        object e = Read6_AmountType(Reader.ReadString());
                        ReadEndElement();
                        return e;
                    }
                    // ProcessingStage text is checked by Read7_ProcessingStage.
                    if ((object)xsiType.Name == (object)id25_ProcessingStage && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Reader.ReadStartElement();
                        object e = Read7_ProcessingStage(Reader.ReadString());
                        ReadEndElement();
                        return e;
                    }
                    // AnalysisStatus text is checked by Read10_AnalysisStatus.
                    if ((object)xsiType.Name == (object)id26_AnalysisStatus && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Reader.ReadStartElement();
                        object e = Read10_AnalysisStatus(Reader.ReadString());
                        ReadEndElement();
                        return e;
                    }
                    if ((object)xsiType.Name == (object)id27_ImageQualityResult && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Reader.ReadStartElement();
                        object e = null;
                        ReadEndElement();
                        return e;
                    }
                    // ArrayOfString: each string child is appended through EnsureArrayIndex, which
                    // grows the buffer as needed, and ShrinkArray then trims it to the count read.
                    // Example: three string children leave a_29_0 at 3 and give a three-element
                    // array. An xsi:nil element returns null.
                    if ((object)xsiType.Name == (object)id28_ArrayOfString && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        string[] a_28 = null;
                        if (!ReadNull())
                        {
                            string[] a_29 = null;
                            int a_29_0 = 0;
                            // An empty element reads no children; ShrinkArray then still builds
                            // the result from a null buffer and a count of zero.
                            if (Reader.IsEmptyElement) { Reader.Skip(); }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if ((object)Reader.LocalName == (object)id29_string && (object)Reader.NamespaceURI == (object)id2_Item)
                                        {
                                            // ReadNullableString returns null for an xsi:nil
                                            // string child, so null entries survive in the array.
                                            a_29 = (string[])EnsureArrayIndex(a_29, a_29_0, typeof(string)); a_29[a_29_0++] = ReadNullableString();
                                        }
                                        else
                                        {
                                            // Children other than string are reported and skipped;
                                            // they do not add entries.
                                            UnknownNode(null);
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null);
                                    }
                                    Reader.MoveToContent();
                                }
                                ReadEndElement();
                            }
                            a_28 = (string[])ShrinkArray(a_29, a_29_0, typeof(string), false);
                        }
                        return a_28;
                    }
                    else if ((object)xsiType.Name == (object)id30_DreamRotation && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Reader.ReadStartElement();
                        object e = Read15_DreamRotation(Reader.ReadString());
                        ReadEndElement();
                        return e;
                    }
                    // ArrayOfChoice1 is read into a new CaptureItemCollection with the same
                    // child-name dispatch as Items in Read1_CaptureRunTransmission; an xsi:nil
                    // element returns null rather than an empty collection.
                    if ((object)xsiType.Name == (object)id31_ArrayOfChoice1 && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        Syrinex.Direct.Collections.CaptureItemCollection a_45 = null;
                        if (!ReadNull())
                        {
                            if ((object)(a_45) == null) a_45 = new Syrinex.Direct.Collections.CaptureItemCollection();
                            Syrinex.Direct.Collections.CaptureItemCollection a_46 = a_45;
                            // An empty element yields an empty, non-null collection.
                            if (Reader.IsEmptyElement) { Reader.Skip(); }
                            else
                            {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                                {
                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if ((object)Reader.LocalName == (object)id15_VirtualItem && (object)Reader.NamespaceURI == (object)id2_Item)
                                        {
                                            if (a_46 == null) { Reader.Skip(); }
                                            else a_46.Add(Read16_VirtualItem(true, true));
                                        }
                                        else if ((object)Reader.LocalName == (object)id16_CaptureItemBase && (object)Reader.NamespaceURI == (object)id2_Item)
                                        {
                                            if (a_46 == null) { Reader.Skip(); }
                                            else a_46.Add(Read5_CaptureItemBase(true, true));
                                        }
                                        else if ((object)Reader.LocalName == (object)id17_PhysicalItem && (object)Reader.NamespaceURI == (object)id2_Item)
                                        {
                                            if (a_46 == null) { Reader.Skip(); }
                                            else a_46.Add(Read8_PhysicalItem(true, true));
                                        }
                                        else
                                        {
                                            UnknownNode(null);
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null);
                                    }
                                    Reader.MoveToContent();
                                }
                                ReadEndElement();
                            }
                        }
                        return a_45;
                    }
                    else
                    {
                        // Any other xsi:type is treated as a built-in primitive and read by the
                        // base class.
                        return ReadTypedPrimitive(xsiType);
                    }
                }

                // Reached only when checkType is false: the element is read as a plain object,
                // with attributes and every child reported through UnknownNode.
                object o = new object();
                bool[] paramsRead = new bool[0];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                // A self-closing element returns the bare object at once.
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                // No member can match on a bare object, so each child is handed to UnknownNode,
                // which also consumes it.
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    UnknownNode(o);
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// CaptureItemBase is abstract: a concrete item is produced only when xsi:type names
            /// VirtualItem or PhysicalItem. No xsi:type, or xsi:type CaptureItemBase, throws an
            /// abstract-type exception, and any other xsi:type throws an unknown-type exception.
            /// </summary>
            protected virtual CaptureItemBase Read5_CaptureItemBase(bool isNullable, bool checkType)
            {
                // A nil element returns null without needing any xsi:type.
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    if ((object)xsiType.Name == (object)id16_CaptureItemBase && (object)xsiType.Namespace == (object)id2_Item)
                    {
                        throw CreateAbstractTypeException("CaptureItemBase", "");
                    }
                    if ((object)xsiType.Name == (object)id15_VirtualItem && (object)xsiType.Namespace == (object)id2_Item)
                        return Read16_VirtualItem(isNullable, false);
                    if ((object)xsiType.Name == (object)id17_PhysicalItem && (object)xsiType.Namespace == (object)id2_Item)
                        return Read8_PhysicalItem(isNullable, false);
                    else throw CreateUnknownTypeException(xsiType);
                }
                else throw CreateAbstractTypeException("CaptureItemBase", "");
            }

            /// <summary>
            /// Exact, case-sensitive mapping to AmountType; Both, for example, gives
            /// AmountType.Both. Unlisted text, including a number Write6_AmountType emits for an
            /// undefined value, throws.
            /// </summary>
            protected virtual AmountType Read6_AmountType(string s)
            {
                switch (s)
                {
                    case "None": return AmountType.None;
                    case "Debit": return AmountType.Debit;
                    case "Credit": return AmountType.Credit;
                    case "Both": return AmountType.Both;
                    default: throw CreateUnknownConstantException(s, typeof(AmountType));
                }
            }

            /// <summary>
            /// Exact mapping to the nine named ProcessingStage values; anything else throws an
            /// unknown-constant exception naming ProcessingStage.
            /// </summary>
            protected virtual ProcessingStage Read7_ProcessingStage(string s)
            {
                switch (s)
                {
                    case "Initialization": return ProcessingStage.Initialization;
                    case "Client": return ProcessingStage.Client;
                    case "ReadyForEngine": return ProcessingStage.ReadyForEngine;
                    case "RejectedByEngine": return ProcessingStage.RejectedByEngine;
                    case "Engine": return ProcessingStage.Engine;
                    case "ReadyForGateway": return ProcessingStage.ReadyForGateway;
                    case "Gateway": return ProcessingStage.Gateway;
                    case "ReadyForExport": return ProcessingStage.ReadyForExport;
                    case "Exported": return ProcessingStage.Exported;
                    default: throw CreateUnknownConstantException(s, typeof(ProcessingStage));
                }
            }

            /// <summary>
            /// Builds a PhysicalItem with the same element loop as Read1_CaptureRunTransmission,
            /// recognising 18 members including Analysis. The elements Writer adds for an owning
            /// run, such as CaptureTransmissionGuid, CaptureServerName or CaptureRunGuid, have no
            /// branch here and are passed to UnknownNode.
            /// </summary>
            protected virtual PhysicalItem Read8_PhysicalItem(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    // A checked xsi:type must name PhysicalItem exactly; subtypes are not
                    // dispatched.
                    if ((object)xsiType.Name != (object)id17_PhysicalItem || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                // Members with no element keep their constructor defaults.
                PhysicalItem o = new PhysicalItem();
                // One flag per member, indexed 0 to 17 in the order of the branches below.
                bool[] paramsRead = new bool[18];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                // A self-closing PhysicalItem returns with defaults only.
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id3_Id && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Id is a GUID here, while CarLarResults reads its Id as plain text.
                            o.Id = System.Xml.XmlConvert.ToGuid(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && (object)Reader.LocalName == (object)id4_Created && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Created = ToDateTime(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && (object)Reader.LocalName == (object)id5_IsCancelled && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Cancelled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && (object)Reader.LocalName == (object)id6_Origin && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Same strict enum lookup as the run's Origin.
                            o.Origin = Read3_DirectClientApplication(Reader.ReadElementString());
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && (object)Reader.LocalName == (object)id32_RawMicr && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // RawMicr is kept as the raw text of the element.
                            o.RawMicr = Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && (object)Reader.LocalName == (object)id33_ItemTypeName && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // ItemTypeName is taken as plain text without validation.
                            o.ItemTypeName = Reader.ReadElementString();
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && (object)Reader.LocalName == (object)id34_Amount && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Amount text is parsed as Int32, widened to long, then converted to
                            // Currency. Example: 1250 becomes (long)1250 before the Currency
                            // conversion; text beyond Int32 range throws OverflowException.
                            o.Amount = (Syrinex.EvvaDex.Currency)(long)System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && (object)Reader.LocalName == (object)id24_AmountType && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // AmountType text must be one of the names Read6_AmountType lists.
                            o.AmountType = Read6_AmountType(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && (object)Reader.LocalName == (object)id35_UserEdited && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Boolean text follows XmlConvert rules: true, false, 1 or 0.
                            o.UserEdited = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && (object)Reader.LocalName == (object)id36_Fields && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Fields is handed to CaptureFieldDictionary's own IXmlSerializable
                            // reading; ReadSerializable passes the current element to the new
                            // instance, which must consume it.
                            o.Fields = (Syrinex.Direct.Collections.CaptureFieldDictionary)ReadSerializable(new Syrinex.Direct.Collections.CaptureFieldDictionary());
                            paramsRead[9] = true;
                        }
                        else if (!paramsRead[10] && (object)Reader.LocalName == (object)id37_BackBitonalBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // The false argument tells the base class the element is not nil, so
                            // it reads the content and decodes it as base64.
                            o.BackBitonalBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[10] = true;
                        }
                        else if (!paramsRead[11] && (object)Reader.LocalName == (object)id38_BackGrayscaleBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Same base64 decoding for the back grayscale image bytes.
                            o.BackGrayscaleBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[11] = true;
                        }
                        else if (!paramsRead[12] && (object)Reader.LocalName == (object)id39_FrontBitonalBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Same base64 decoding for the front bitonal image bytes.
                            o.FrontBitonalBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[12] = true;
                        }
                        else if (!paramsRead[13] && (object)Reader.LocalName == (object)id40_FrontGrayscaleBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Same base64 decoding for the front grayscale image bytes.
                            o.FrontGrayscaleBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[13] = true;
                        }
                        else if (!paramsRead[14] && (object)Reader.LocalName == (object)id41_CaptureSequence && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // CaptureSequence is parsed as a double with invariant formatting.
                            o.CaptureSequence = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[14] = true;
                        }
                        else if (!paramsRead[15] && (object)Reader.LocalName == (object)id42_Stage && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Stage text goes through Read7_ProcessingStage and must match a named
                            // stage.
                            o.Stage = Read7_ProcessingStage(Reader.ReadElementString());
                            paramsRead[15] = true;
                        }
                        else if (!paramsRead[16] && (object)Reader.LocalName == (object)id43_Level && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Level is a plain Int32 with the usual XmlConvert overflow and format
                            // rules.
                            o.Level = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[16] = true;
                        }
                        else if (!paramsRead[17] && (object)Reader.LocalName == (object)id44_Analysis && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Analysis is read with isNullable false, so xsi:nil is not honoured
                            // here, but any xsi:type is still checked against CaptureItemAnalysis.
                            o.Analysis = Read9_CaptureItemAnalysis(false, true);
                            paramsRead[17] = true;
                        }
                        else
                        {
                            // Unmatched or repeated children, including run-level fields written
                            // by Writer, go to UnknownNode.
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// Builds a CaptureItemAnalysis: Status, IqaResults, RecognitionResults, IsDuplicate
            /// and Rotation are taken once each, while CaptureErrors is a list of string children
            /// that may repeat.
            /// </summary>
            protected virtual Syrinex.Direct.Utility.CaptureItemAnalysis Read9_CaptureItemAnalysis(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    // A checked xsi:type must name CaptureItemAnalysis exactly.
                    if ((object)xsiType.Name != (object)id19_CaptureItemAnalysis || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                Syrinex.Direct.Utility.CaptureItemAnalysis o = new Syrinex.Direct.Utility.CaptureItemAnalysis();
                System.Collections.Specialized.StringCollection a_6 = o.CaptureErrors;
                // Six slots; CaptureErrors does not use its flag because the list may repeat.
                bool[] paramsRead = new bool[6];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                // A self-closing Analysis element returns the object with defaults.
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id45_Status && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Status text must be one of the names Read10_AnalysisStatus lists.
                            o.Status = Read10_AnalysisStatus(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && (object)Reader.LocalName == (object)id46_IqaResults && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // IqaResults and RecognitionResults are read with isNullable false and
                            // checkType true, so their xsi:type is checked but xsi:nil is not.
                            o.IqaResults = Read11_ImageQualityResults(false, true);
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && (object)Reader.LocalName == (object)id47_RecognitionResults && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // RecognitionResults is read as CarLarResults, so an xsi:type naming
                            // any other type throws.
                            o.RecognitionResults = Read14_CarLarResults(false, true);
                            paramsRead[2] = true;
                        }
                        else if ((object)Reader.LocalName == (object)id48_CaptureErrors && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // CaptureErrors children are appended to the collection the new object
                            // already holds; this relies on the CaptureItemAnalysis constructor
                            // creating CaptureErrors, since Add is called on it with no null
                            // check.
                            if (!ReadNull())
                            {
                                System.Collections.Specialized.StringCollection a_6_0 = (System.Collections.Specialized.StringCollection)o.CaptureErrors;
                                // An empty CaptureErrors element adds nothing.
                                if (Reader.IsEmptyElement) { Reader.Skip(); }
                                else
                                {
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                                    {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                        {
                                            if ((object)Reader.LocalName == (object)id29_string && (object)Reader.NamespaceURI == (object)id2_Item)
                                            {
                                                // A nil string child adds a null entry.
                                                a_6_0.Add(ReadNullableString());
                                            }
                                            else
                                            {
                                                UnknownNode(null);
                                            }
                                        }
                                        else
                                        {
                                            UnknownNode(null);
                                        }
                                        Reader.MoveToContent();
                                    }
                                    ReadEndElement();
                                }
                            }
                        }
                        else if (!paramsRead[4] && (object)Reader.LocalName == (object)id49_IsDuplicate && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // IsDuplicate follows XmlConvert boolean rules.
                            o.IsDuplicate = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && (object)Reader.LocalName == (object)id50_Rotation && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Rotation text must be one of the four names Read15_DreamRotation
                            // lists.
                            o.Rotation = Read15_DreamRotation(Reader.ReadElementString());
                            paramsRead[5] = true;
                        }
                        else
                        {
                            // Unknown or repeated children are reported through UnknownNode.
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// Exact mapping to the six named AnalysisStatus values; anything else, including
            /// numeric text, throws.
            /// </summary>
            protected virtual Syrinex.Direct.Utility.AnalysisStatus Read10_AnalysisStatus(string s)
            {
                switch (s)
                {
                    case "NotApplicable": return Syrinex.Direct.Utility.AnalysisStatus.NotApplicable;
                    case "Failed": return Syrinex.Direct.Utility.AnalysisStatus.Failed;
                    case "Passed": return Syrinex.Direct.Utility.AnalysisStatus.Passed;
                    case "Pending": return Syrinex.Direct.Utility.AnalysisStatus.Pending;
                    case "Override": return Syrinex.Direct.Utility.AnalysisStatus.Override;
                    case "Disabled": return Syrinex.Direct.Utility.AnalysisStatus.Disabled;
                    default: throw CreateUnknownConstantException(s, typeof(Syrinex.Direct.Utility.AnalysisStatus));
                }
            }

            /// <summary>
            /// Builds ImageQualityResults; Passed, Iqa1 and Iqa2 are parsed into members, each at
            /// most once.
            /// </summary>
            protected virtual Syrinex.Direct.Utility.ImageQualityResults Read11_ImageQualityResults(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    // A checked xsi:type must name ImageQualityResults exactly.
                    if ((object)xsiType.Name != (object)id22_ImageQualityResults || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                Syrinex.Direct.Utility.ImageQualityResults o = new Syrinex.Direct.Utility.ImageQualityResults();
                bool[] paramsRead = new bool[5];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                // A self-closing element returns defaults only.
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id51_Passed && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Passed follows XmlConvert boolean rules.
                            o.Passed = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && (object)Reader.LocalName == (object)id52_Iqa && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && (object)Reader.LocalName == (object)id53_Iqa1 && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Iqa1 and Iqa2 are Int32 values parsed with XmlConvert.
                            o.Iqa1 = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && (object)Reader.LocalName == (object)id54_Iqa2 && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Iqa2 = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && (object)Reader.LocalName == (object)id55_Score && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            paramsRead[4] = true;
                        }
                        else
                        {
                            // Unknown or repeated children go to UnknownNode.
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// AnalysisResult is concrete but also a base type: an xsi:type of CarLarResults or
            /// ImageQualityResults is handed to that reader, AnalysisResult or no xsi:type reads
            /// only Passed here, and any other xsi:type throws.
            /// </summary>
            protected virtual Syrinex.Direct.Utility.AnalysisResult Read12_AnalysisResult(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id20_AnalysisResult || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        if ((object)xsiType.Name == (object)id21_CarLarResults && (object)xsiType.Namespace == (object)id2_Item)
                            return Read14_CarLarResults(isNullable, false);
                        if ((object)xsiType.Name == (object)id22_ImageQualityResults && (object)xsiType.Namespace == (object)id2_Item)
                            return Read11_ImageQualityResults(isNullable, false);
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                // Only Passed is mapped for the base type; everything else is unknown.
                Syrinex.Direct.Utility.AnalysisResult o = new Syrinex.Direct.Utility.AnalysisResult();
                bool[] paramsRead = new bool[1];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id51_Passed && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Passed follows XmlConvert boolean rules.
                            o.Passed = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else
                        {
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// Builds CarLarResults: Passed, the string Id and EngineName are taken once each, and
            /// Results is a string list that may appear more than once.
            /// </summary>
            protected virtual Syrinex.Direct.Utility.CarLarResults Read14_CarLarResults(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    // A checked xsi:type must name CarLarResults exactly.
                    if ((object)xsiType.Name != (object)id21_CarLarResults || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                Syrinex.Direct.Utility.CarLarResults o = new Syrinex.Direct.Utility.CarLarResults();
                string[] a_59 = null;
                int a_59_0 = 0;
                bool[] paramsRead = new bool[5];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id51_Passed && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Passed = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && (object)Reader.LocalName == (object)id3_Id && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Id is plain text here, unlike the GUID Id of items and runs.
                            o.Id = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else if ((object)Reader.LocalName == (object)id56_Results && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Results has no paramsRead flag, so repeated Results elements are
                            // each parsed in turn.
                            if (!ReadNull())
                            {
                                string[] a_59_0_0 = null;
                                int a_59_0_0_0 = 0;
                                if (Reader.IsEmptyElement) { Reader.Skip(); }
                                else
                                {
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                                    {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                                        {
                                            if ((object)Reader.LocalName == (object)id29_string && (object)Reader.NamespaceURI == (object)id2_Item)
                                            {
                                                // EnsureArrayIndex grows the local buffer before
                                                // each store, and a_59_0_0_0 counts the strings
                                                // read.
                                                a_59_0_0 = (string[])EnsureArrayIndex(a_59_0_0, a_59_0_0_0, typeof(string)); a_59_0_0[a_59_0_0_0++] = ReadNullableString();
                                            }
                                            else
                                            {
                                                UnknownNode(null);
                                            }
                                        }
                                        else
                                        {
                                            UnknownNode(null);
                                        }
                                        Reader.MoveToContent();
                                    }
                                    ReadEndElement();
                                }
                            }
                        }
                        else if (!paramsRead[3] && (object)Reader.LocalName == (object)id57_EngineName && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // EngineName is taken as plain text.
                            o.EngineName = Reader.ReadElementString();
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && (object)Reader.LocalName == (object)id55_Score && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            paramsRead[4] = true;
                        }
                        else
                        {
                            // Unknown or repeated children go to UnknownNode.
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// Exact mapping to the four named DreamRotation values; anything else throws an
            /// unknown-constant exception.
            /// </summary>
            protected virtual Syrinex.Direct.Utility.DreamRotation Read15_DreamRotation(string s)
            {
                switch (s)
                {
                    case "None": return Syrinex.Direct.Utility.DreamRotation.None;
                    case "Rotate180": return Syrinex.Direct.Utility.DreamRotation.Rotate180;
                    case "SwitchFrontBack": return Syrinex.Direct.Utility.DreamRotation.SwitchFrontBack;
                    case "Rotate180AndSwitchFrontBack": return Syrinex.Direct.Utility.DreamRotation.Rotate180AndSwitchFrontBack;
                    default: throw CreateUnknownConstantException(s, typeof(Syrinex.Direct.Utility.DreamRotation));
                }
            }

            /// <summary>
            /// Builds a VirtualItem with the same 17 members as PhysicalItem minus Analysis, so an
            /// Analysis element under a VirtualItem goes to UnknownNode, as do the run-level fields
            /// Writer may add.
            /// </summary>
            protected virtual VirtualItem Read16_VirtualItem(bool isNullable, bool checkType)
            {
                if (isNullable && ReadNull()) return null;
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                if (xsiType != null)
                {
                    // A checked xsi:type must name VirtualItem exactly.
                    if ((object)xsiType.Name != (object)id15_VirtualItem || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }

                VirtualItem o = new VirtualItem();
                // One flag per member, indexed 0 to 16.
                bool[] paramsRead = new bool[17];
                while (Reader.MoveToNextAttribute())
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        UnknownNode(o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement)
                {
                    Reader.Skip();
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();

                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (!paramsRead[0] && (object)Reader.LocalName == (object)id3_Id && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Id = System.Xml.XmlConvert.ToGuid(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && (object)Reader.LocalName == (object)id4_Created && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Created = ToDateTime(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && (object)Reader.LocalName == (object)id5_IsCancelled && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Cancelled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && (object)Reader.LocalName == (object)id6_Origin && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Origin = Read3_DirectClientApplication(Reader.ReadElementString());
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && (object)Reader.LocalName == (object)id32_RawMicr && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.RawMicr = Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && (object)Reader.LocalName == (object)id33_ItemTypeName && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.ItemTypeName = Reader.ReadElementString();
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && (object)Reader.LocalName == (object)id34_Amount && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Amount follows the same Int32, long and Currency path as in
                            // Read8_PhysicalItem.
                            o.Amount = (Syrinex.EvvaDex.Currency)(long)System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && (object)Reader.LocalName == (object)id24_AmountType && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.AmountType = Read6_AmountType(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && (object)Reader.LocalName == (object)id35_UserEdited && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.UserEdited = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && (object)Reader.LocalName == (object)id36_Fields && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Fields uses CaptureFieldDictionary's own IXmlSerializable reading.
                            o.Fields = (Syrinex.Direct.Collections.CaptureFieldDictionary)ReadSerializable(new Syrinex.Direct.Collections.CaptureFieldDictionary());
                            paramsRead[9] = true;
                        }
                        else if (!paramsRead[10] && (object)Reader.LocalName == (object)id37_BackBitonalBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Image bytes are base64-decoded as in Read8_PhysicalItem.
                            o.BackBitonalBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[10] = true;
                        }
                        else if (!paramsRead[11] && (object)Reader.LocalName == (object)id38_BackGrayscaleBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.BackGrayscaleBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[11] = true;
                        }
                        else if (!paramsRead[12] && (object)Reader.LocalName == (object)id39_FrontBitonalBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.FrontBitonalBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[12] = true;
                        }
                        else if (!paramsRead[13] && (object)Reader.LocalName == (object)id40_FrontGrayscaleBytes && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.FrontGrayscaleBytes = (byte[])ToByteArrayBase64(false);
                            paramsRead[13] = true;
                        }
                        else if (!paramsRead[14] && (object)Reader.LocalName == (object)id41_CaptureSequence && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.CaptureSequence = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[14] = true;
                        }
                        else if (!paramsRead[15] && (object)Reader.LocalName == (object)id42_Stage && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            // Stage must be a named ProcessingStage.
                            o.Stage = Read7_ProcessingStage(Reader.ReadElementString());
                            paramsRead[15] = true;
                        }
                        else if (!paramsRead[16] && (object)Reader.LocalName == (object)id43_Level && (object)Reader.NamespaceURI == (object)id2_Item)
                        {
                            o.Level = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[16] = true;
                        }
                        else
                        {
                            // Unknown or repeated children go to UnknownNode.
                            UnknownNode(o);
                        }
                    }
                    else
                    {
                        UnknownNode(o);
                    }
                    Reader.MoveToContent();
                }
                ReadEndElement();
                return o;
            }

            /// <summary>
            /// No callbacks are registered; every type is handled by the Read methods above.
            /// </summary>
            protected override void InitCallbacks()
            {
            }

            /// <summary>
            /// Document entry point: skips to the root, requires it to be CaptureRunTransmission in
            /// namespace id2_Item, and reads it with both xsi:nil and xsi:type honoured. The
            /// LinkDemand requires full trust from callers that link to this method.
            /// </summary>
            [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
            protected internal object Read18_CaptureRunTransmission()
            {
                object o = null;
                // Skips the XML declaration, whitespace and comments so the root element is
                // current.
                Reader.MoveToContent();
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if ((object)Reader.LocalName == (object)id1_CaptureRunTransmission && (object)Reader.NamespaceURI == (object)id2_Item)
                    {
                        // A nil root gives null, and an xsi:type other than CaptureRunTransmission
                        // throws inside Read1.
                        o = Read1_CaptureRunTransmission(true, true);
                    }
                    else
                    {
                        // Any other root element name or namespace throws instead of being
                        // skipped.
                        throw CreateUnknownNodeException();
                    }
                }
                else
                {
                    // No element at all: the node is reported and null is returned.
                    UnknownNode(null);
                }
                return (object)o;
            }

            /// <summary>
            /// Adds every name to the reader's NameTable and keeps the returned atomized instance.
            /// Because the XmlReader hands back LocalName and NamespaceURI from that same table,
            /// the Read methods can compare them by reference.
            /// </summary>
            protected override void InitIDs()
            {
                id14_Items = Reader.NameTable.Add("Items");
                id36_Fields = Reader.NameTable.Add("Fields");
                id26_AnalysisStatus = Reader.NameTable.Add("AnalysisStatus");
                id8_CaptureServerName = Reader.NameTable.Add("CaptureServerName");
                id5_IsCancelled = Reader.NameTable.Add("IsCancelled");
                id17_PhysicalItem = Reader.NameTable.Add("PhysicalItem");
                id43_Level = Reader.NameTable.Add("Level");
                id55_Score = Reader.NameTable.Add("Score");
                id21_CarLarResults = Reader.NameTable.Add("CarLarResults");
                id25_ProcessingStage = Reader.NameTable.Add("ProcessingStage");
                id27_ImageQualityResult = Reader.NameTable.Add("ImageQualityResult");
                id48_CaptureErrors = Reader.NameTable.Add("CaptureErrors");
                id56_Results = Reader.NameTable.Add("Results");
                id49_IsDuplicate = Reader.NameTable.Add("IsDuplicate");
                id1_CaptureRunTransmission = Reader.NameTable.Add("CaptureRunTransmission");
                id3_Id = Reader.NameTable.Add("Id");
                id41_CaptureSequence = Reader.NameTable.Add("CaptureSequence");
                id18_CaptureComponentBase = Reader.NameTable.Add("CaptureComponentBase");
                id42_Stage = Reader.NameTable.Add("Stage");
                id16_CaptureItemBase = Reader.NameTable.Add("CaptureItemBase");
                id19_CaptureItemAnalysis = Reader.NameTable.Add("CaptureItemAnalysis");
                id51_Passed = Reader.NameTable.Add("Passed");
                id13_RunId = Reader.NameTable.Add("RunId");
                id37_BackBitonalBytes = Reader.NameTable.Add("BackBitonalBytes");
                id40_FrontGrayscaleBytes = Reader.NameTable.Add("FrontGrayscaleBytes");
                id57_EngineName = Reader.NameTable.Add("EngineName");
                id39_FrontBitonalBytes = Reader.NameTable.Add("FrontBitonalBytes");
                id46_IqaResults = Reader.NameTable.Add("IqaResults");
                id54_Iqa2 = Reader.NameTable.Add("Iqa2");
                id30_DreamRotation = Reader.NameTable.Add("DreamRotation");
                id24_AmountType = Reader.NameTable.Add("AmountType");
                id47_RecognitionResults = Reader.NameTable.Add("RecognitionResults");
                id33_ItemTypeName = Reader.NameTable.Add("ItemTypeName");
                id50_Rotation = Reader.NameTable.Add("Rotation");
                id20_AnalysisResult = Reader.NameTable.Add("AnalysisResult");
                id29_string = Reader.NameTable.Add("string");
                id31_ArrayOfChoice1 = Reader.NameTable.Add("ArrayOfChoice1");
                id10_TransmissionDate = Reader.NameTable.Add("TransmissionDate");
                id7_CaptureSequenceBase = Reader.NameTable.Add("CaptureSequenceBase");
                id23_DirectClientApplication = Reader.NameTable.Add("DirectClientApplication");
                // Namespace string shared by every name comparison in this reader.
                id2_Item = Reader.NameTable.Add("");
                id9_ProcessingDate = Reader.NameTable.Add("ProcessingDate");
                id53_Iqa1 = Reader.NameTable.Add("Iqa1");
                id6_Origin = Reader.NameTable.Add("Origin");
                id34_Amount = Reader.NameTable.Add("Amount");
                id4_Created = Reader.NameTable.Add("Created");
                id44_Analysis = Reader.NameTable.Add("Analysis");
                id35_UserEdited = Reader.NameTable.Add("UserEdited");
                id52_Iqa = Reader.NameTable.Add("Iqa");
                id15_VirtualItem = Reader.NameTable.Add("VirtualItem");
                id38_BackGrayscaleBytes = Reader.NameTable.Add("BackGrayscaleBytes");
                id11_RunItemCount = Reader.NameTable.Add("RunItemCount");
                id32_RawMicr = Reader.NameTable.Add("RawMicr");
                id12_TransmissionItemCount = Reader.NameTable.Add("TransmissionItemCount");
                id28_ArrayOfString = Reader.NameTable.Add("ArrayOfString");
                id22_ImageQualityResults = Reader.NameTable.Add("ImageQualityResults");
                id45_Status = Reader.NameTable.Add("Status");
            }
        }

        /// <summary>
        /// Emits the XML that Reader consumes. Each object Write method takes the element name n,
        /// namespace ns, isNullable, which writes xsi:nil for null, and needType, which emits
        /// xsi:type. With needType false the runtime type must be exactly the declared type, be
        /// dispatched to a subtype writer, or the call throws.
        /// </summary>
        public class Writer : XmlSerializationWriter
        {
            /// <summary>
            /// Writes a run and its scalar members in a fixed order, then the Items list. A null
            /// run writes an xsi:nil element only when isNullable is set, otherwise nothing.
            /// </summary>
            private void Write1_CaptureRunTransmission(string n, string ns, CaptureRunTransmission o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                // Without needType, a subclass of CaptureRunTransmission is rejected because no
                // xsi:type would tell a reader about it.
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(CaptureRunTransmission)))
                    {
                        throw CreateUnknownTypeException(o);
                    }
                }
                // Passing o lets the base class track the object while its element is open.
                WriteStartElement(n, ns, o);
                // The xsi:type is written only when the caller reached this through a base-typed
                // path.
                if (needType) WriteXsiType("CaptureRunTransmission", "");
                // GUIDs, dates, booleans and numbers use WriteElementStringRaw because their
                // XmlConvert text has no characters that need escaping.
                WriteElementStringRaw("Id", "", System.Xml.XmlConvert.ToString((System.Guid)o.Id));
                WriteElementStringRaw("Created", "", FromDateTime(o.Created));
                WriteElementStringRaw("IsCancelled", "", System.Xml.XmlConvert.ToString((System.Boolean)o.Cancelled));
                // Origin uses the escaping WriteElementString; the text is the enum name from
                // Write3_DirectClientApplication.
                WriteElementString("Origin", "", Write3_DirectClientApplication(((DirectClientApplication)o.Origin)));
                WriteElementStringRaw("CaptureSequenceBase", "", System.Xml.XmlConvert.ToString((System.Double)o.CaptureSequenceBase));
                // A null CaptureServerName writes no element, and Reader then leaves the member at
                // its default.
                WriteElementString("CaptureServerName", "", ((string)o.CaptureServerName));
                WriteElementStringRaw("ProcessingDate", "", FromDateTime(o.ProcessingDate));
                WriteElementStringRaw("TransmissionDate", "", FromDateTime(o.TransmissionDate));
                WriteElementStringRaw("RunItemCount", "", System.Xml.XmlConvert.ToString((System.Int32)o.RunItemCount));
                WriteElementStringRaw("TransmissionItemCount", "", System.Xml.XmlConvert.ToString((System.Int32)o.TransmissionItemCount));
                WriteElementStringRaw("RunId", "", System.Xml.XmlConvert.ToString((System.Guid)o.RunId));
                // A null Items collection writes no Items element, while an empty one writes an
                // empty Items element. Both read back as an empty collection because
                // Read1_CaptureRunTransmission creates one up front.
                CaptureItemCollection a_9 = (CaptureItemCollection)o.Items;
                if (a_9 != null)
                {
                    WriteStartElement("Items", "");
                    for (int ia = 0; ia < a_9.Count; ia++)
                    {
                        // Each item picks its writer through is checks, VirtualItem first, then
                        // PhysicalItem, then CaptureItemBase. The run o is passed along so each
                        // item element also carries the run's identifiers, dates and counts. With
                        // needType false, a subclass of VirtualItem or PhysicalItem fails that
                        // writer's exact-type check and throws.
                        CaptureItemBase a_9i = ((CaptureItemBase)a_9[ia]);
                        if (a_9i is VirtualItem) Write16_VirtualItem(o,"VirtualItem", "", ((VirtualItem)a_9i), true, false);
                        else if (a_9i is PhysicalItem) Write8_PhysicalItem(o, "PhysicalItem", "", ((PhysicalItem)a_9i), true, false);
                        else if (a_9i != null) Write5_CaptureItemBase(o, "CaptureItemBase", "", ((CaptureItemBase)a_9i), true, false);
                        else if (a_9i != null) throw CreateUnknownTypeException(a_9i);
                    }
                    // Closes Items before the run element itself.
                    WriteEndElement();
                }
                // Closes the run element opened above.
                WriteEndElement(o);
            }

            /// <summary>
            /// With needType false, a runtime type of CaptureItemBase, VirtualItem, PhysicalItem or
            /// CaptureRunTransmission is forwarded to its writer with needType true, so the element
            /// carries an xsi:type that Read2_CaptureComponentBase can dispatch on; any other
            /// non-exact type throws.
            /// </summary>
            private void Write2_CaptureComponentBase(string n, string ns, CaptureComponentBase o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    // Null gives a nil element only when isNullable is set.
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(CaptureComponentBase)))
                    {
                        if (t == typeof(CaptureItemBase))
                        {
                            Write5_CaptureItemBase(n, ns, (CaptureItemBase)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(VirtualItem))
                        {
                            Write16_VirtualItem(n, ns, (VirtualItem)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(PhysicalItem))
                        {
                            Write8_PhysicalItem(n, ns, (PhysicalItem)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(CaptureRunTransmission))
                        {
                            Write1_CaptureRunTransmission(n, ns, (CaptureRunTransmission)o, isNullable, true);
                            return;
                        }
                        throw CreateUnknownTypeException(o);
                    }
                }
            }

            /// <summary>
            /// Named values map to their names; any other value falls back to its Int64 number as
            /// text. Example: an undefined value 9 becomes 9, which Read3_DirectClientApplication
            /// then rejects.
            /// </summary>
            private string Write3_DirectClientApplication(DirectClientApplication v)
            {
                string s = null;
                switch (v)
                {
                    case DirectClientApplication.Branch: s = @"Branch"; break;
                    case DirectClientApplication.CaptureApi: s = @"CaptureApi"; break;
                    case DirectClientApplication.Merchant: s = @"Merchant"; break;
                    case DirectClientApplication.TestSuite: s = @"TestSuite"; break;
                    default: s = System.Convert.ToInt64(v).ToString(); break;
                }
                return s;
            }

            /// <summary>
            /// Writes a value declared as object. Null writes xsi:nil when allowed. Otherwise the
            /// exact runtime type picks a writer, each producing an xsi:type so Read4_Object can
            /// dispatch back; unlisted types go to WriteTypedPrimitive, and a plain object becomes
            /// an empty element.
            /// </summary>
            private void Write4_Object(string n, string ns, object o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                if (!needType)
                {
                    System.Type t = o.GetType();
                    // A runtime type of exactly object skips the dispatch and is written as an
                    // empty element at the end.
                    if (!(t == typeof(object)))
                    {
                        // Class types are dispatched with needType true so their elements carry
                        // xsi:type.
                        if (t == typeof(Syrinex.Direct.Utility.CaptureItemAnalysis))
                        {
                            Write9_CaptureItemAnalysis(n, ns, (Syrinex.Direct.Utility.CaptureItemAnalysis)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(Syrinex.Direct.Utility.AnalysisResult))
                        {
                            Write12_AnalysisResult(n, ns, (Syrinex.Direct.Utility.AnalysisResult)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(Syrinex.Direct.Utility.CarLarResults))
                        {
                            Write14_CarLarResults(n, ns, (Syrinex.Direct.Utility.CarLarResults)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(Syrinex.Direct.Utility.ImageQualityResults))
                        {
                            Write11_ImageQualityResults(n, ns, (Syrinex.Direct.Utility.ImageQualityResults)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(CaptureComponentBase))
                        {
                            Write2_CaptureComponentBase(n, ns, (CaptureComponentBase)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(CaptureItemBase))
                        {
                            Write5_CaptureItemBase(n, ns, (CaptureItemBase)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(VirtualItem))
                        {
                            Write16_VirtualItem(n, ns, (VirtualItem)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(PhysicalItem))
                        {
                            Write8_PhysicalItem(n, ns, (PhysicalItem)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(CaptureRunTransmission))
                        {
                            Write1_CaptureRunTransmission(n, ns, (CaptureRunTransmission)o, isNullable, true);
                            return;
                        }
                        // Enum values are written as an element with xsi:type and the name as
                        // text, the shape Read4_Object unpacks with ReadStartElement, ReadString
                        // and ReadEndElement.
                        if (t == typeof(DirectClientApplication))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("DirectClientApplication", "");
                            Writer.WriteString(Write3_DirectClientApplication(((DirectClientApplication)o)));
                            Writer.WriteEndElement();
                            return;
                        }
                        // AmountType uses the same element, xsi:type and text layout.
                        if (t == typeof(AmountType))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("AmountType", "");
                            Writer.WriteString(Write6_AmountType(((AmountType)o)));
                            Writer.WriteEndElement();
                            return;
                        }
                        // ProcessingStage uses the same layout.
                        if (t == typeof(ProcessingStage))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("ProcessingStage", "");
                            Writer.WriteString(Write7_ProcessingStage(((ProcessingStage)o)));
                            Writer.WriteEndElement();
                            return;
                        }
                        // AnalysisStatus uses the same layout.
                        if (t == typeof(Syrinex.Direct.Utility.AnalysisStatus))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("AnalysisStatus", "");
                            Writer.WriteString(Write10_AnalysisStatus(((Syrinex.Direct.Utility.AnalysisStatus)o)));
                            Writer.WriteEndElement();
                            return;
                        }
                        // string[] is written as ArrayOfString with one string child per entry;
                        // WriteNullableStringLiteral writes a null entry as an xsi:nil child,
                        // which ReadNullableString turns back into null.
                        if (t == typeof(string[]))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("ArrayOfString", "");
                            string[] a_28 = (string[])o;
                            if (a_28 != null)
                            {
                                for (int ia = 0; ia < a_28.Length; ia++)
                                {
                                    WriteNullableStringLiteral("string", "", ((string)a_28[ia]));
                                }
                            }
                            Writer.WriteEndElement();
                            return;
                        }
                        else if (t == typeof(Syrinex.Direct.Utility.DreamRotation))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("DreamRotation", "");
                            Writer.WriteString(Write15_DreamRotation(((Syrinex.Direct.Utility.DreamRotation)o)));
                            Writer.WriteEndElement();
                            return;
                        }
                        // CaptureItemCollection becomes ArrayOfChoice1. Unlike the Items list in
                        // Write1_CaptureRunTransmission, no owning run is passed, so these item
                        // elements carry no run-level fields.
                        if (t == typeof(Syrinex.Direct.Collections.CaptureItemCollection))
                        {
                            Writer.WriteStartElement(n, ns);
                            this.WriteXsiType("ArrayOfChoice1", "");
                            Syrinex.Direct.Collections.CaptureItemCollection a_45 = (Syrinex.Direct.Collections.CaptureItemCollection)o;
                            if (a_45 != null)
                            {
                                for (int ia = 0; ia < a_45.Count; ia++)
                                {
                                    CaptureItemBase a_45i = ((CaptureItemBase)a_45[ia]);
                                    // Same is-check order as for run items: VirtualItem, then
                                    // PhysicalItem, then CaptureItemBase.
                                    if (a_45i is VirtualItem) Write16_VirtualItem("VirtualItem", "", ((VirtualItem)a_45i), true, false);
                                    else if (a_45i is PhysicalItem) Write8_PhysicalItem("PhysicalItem", "", ((PhysicalItem)a_45i), true, false);
                                    else if (a_45i != null) Write5_CaptureItemBase("CaptureItemBase", "", ((CaptureItemBase)a_45i), true, false);
                                    else if (a_45i != null) throw CreateUnknownTypeException(a_45i);
                                }
                            }
                            Writer.WriteEndElement();
                            return;
                        }
                        // Any other runtime type is written by the base class as a typed primitive
                        // with its xsi:type.
                        WriteTypedPrimitive(n, ns, o, true);
                        return;
                    }
                }
                // Reached for an exact object, or for any value when needType is set: an empty
                // element.
                WriteStartElement(n, ns, o);
                WriteEndElement(o);
            }

            /// <summary>
            /// Overload without an owning run; item writers reached from here emit no run-level
            /// fields.
            /// </summary>
            private void Write5_CaptureItemBase(string n, string ns, CaptureItemBase o, bool isNullable, bool needType)
            {
                Write5_CaptureItemBase(null, n, ns, o, isNullable, needType);
            }

            /// <summary>
            /// Dispatches a CaptureItemBase to its concrete writer, passing runTransmission through
            /// and requesting xsi:type so a reader of CaptureItemBase can tell the types apart.
            /// </summary>
            private void Write5_CaptureItemBase(CaptureRunTransmission runTransmission, string n, string ns, CaptureItemBase o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    // Null gives a nil element only when isNullable is set.
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(CaptureItemBase)))
                    {
                        if (t == typeof(VirtualItem))
                        {
                            Write16_VirtualItem(runTransmission, n, ns, (VirtualItem)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(PhysicalItem))
                        {
                            Write8_PhysicalItem(runTransmission, n, ns, (PhysicalItem)o, isNullable, true);
                            return;
                        }
                        // A subclass other than VirtualItem or PhysicalItem cannot be written and
                        // throws.
                        throw CreateUnknownTypeException(o);
                    }
                }
            }

            /// <summary>
            /// Named values map to their names; other values become their Int64 number as text,
            /// which Read6_AmountType rejects.
            /// </summary>
            private string Write6_AmountType(AmountType v)
            {
                string s = null;
                switch (v)
                {
                    case AmountType.None: s = @"None"; break;
                    case AmountType.Debit: s = @"Debit"; break;
                    case AmountType.Credit: s = @"Credit"; break;
                    case AmountType.Both: s = @"Both"; break;
                    default: s = System.Convert.ToInt64(v).ToString(); break;
                }
                return s;
            }

            /// <summary>
            /// Example: ProcessingStage.ReadyForGateway writes ReadyForGateway; an undefined value
            /// writes its number, which Read7_ProcessingStage rejects.
            /// </summary>
            private string Write7_ProcessingStage(ProcessingStage v)
            {
                string s = null;
                switch (v)
                {
                    case ProcessingStage.Initialization: s = @"Initialization"; break;
                    case ProcessingStage.Client: s = @"Client"; break;
                    case ProcessingStage.ReadyForEngine: s = @"ReadyForEngine"; break;
                    case ProcessingStage.RejectedByEngine: s = @"RejectedByEngine"; break;
                    case ProcessingStage.Engine: s = @"Engine"; break;
                    case ProcessingStage.ReadyForGateway: s = @"ReadyForGateway"; break;
                    case ProcessingStage.Gateway: s = @"Gateway"; break;
                    case ProcessingStage.ReadyForExport: s = @"ReadyForExport"; break;
                    case ProcessingStage.Exported: s = @"Exported"; break;
                    default: s = System.Convert.ToInt64(v).ToString(); break;
                }
                return s;
            }

            /// <summary>
            /// Overload without an owning run, used when an item is written on its own or inside
            /// ArrayOfChoice1.
            /// </summary>
            private void Write8_PhysicalItem(string n, string ns, PhysicalItem o, bool isNullable, bool needType)
            {
                Write8_PhysicalItem(null, n, ns, o, isNullable, needType);
            }

            /// <summary>
            /// Writes a PhysicalItem. When runTransmission is given, the run's Id, server name,
            /// dates, counts, RunId and CaptureSequenceBase are written inside the item, with the
            /// two GUIDs under the names CaptureTransmissionGuid and CaptureRunGuid. The element
            /// order here is fixed, though Reader accepts members in any order.
            /// </summary>
            private void Write8_PhysicalItem(CaptureRunTransmission runTransmission, string n, string ns, PhysicalItem o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                // Without needType, the runtime type must be exactly PhysicalItem.
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(PhysicalItem)))
                    {
                        throw CreateUnknownTypeException(o);
                    }
                }
                WriteStartElement(n, ns, o);
                // needType is set when reached through a base-typed writer, so the element carries
                // xsi:type PhysicalItem for Read2_CaptureComponentBase, Read4_Object or
                // Read5_CaptureItemBase to dispatch on.
                if (needType) WriteXsiType("PhysicalItem", "");
                WriteElementStringRaw("Id", "", System.Xml.XmlConvert.ToString((System.Guid)o.Id));
                WriteElementStringRaw("Created", "", FromDateTime(o.Created));
                WriteElementStringRaw("IsCancelled", "", System.Xml.XmlConvert.ToString((System.Boolean)o.Cancelled));
                WriteElementString("Origin", "", Write3_DirectClientApplication(((DirectClientApplication)o.Origin)));

                // Run-level fields are copied into the item only when an owning run was passed.
                if (runTransmission != null)
                {
                    // The run's Id is written under the name CaptureTransmissionGuid rather than
                    // Id, so it does not clash with the item's own Id element.
                    WriteElementStringRaw("CaptureTransmissionGuid", "", System.Xml.XmlConvert.ToString((System.Guid)runTransmission.Id));
                    WriteElementString("CaptureServerName", "", ((string)runTransmission.CaptureServerName));
                    WriteElementStringRaw("ProcessingDate", "", FromDateTime(runTransmission.ProcessingDate));
                    WriteElementStringRaw("TransmissionDate", "", FromDateTime(runTransmission.TransmissionDate));
                    WriteElementStringRaw("RunItemCount", "", System.Xml.XmlConvert.ToString((System.Int32)runTransmission.RunItemCount));
                    WriteElementStringRaw("TransmissionItemCount", "", System.Xml.XmlConvert.ToString((System.Int32)runTransmission.TransmissionItemCount));
                    // The run's RunId appears as CaptureRunGuid.
                    WriteElementStringRaw("CaptureRunGuid", "", System.Xml.XmlConvert.ToString((System.Guid)runTransmission.RunId));
                }

                // RawMicr and ItemTypeName use the escaping WriteElementString; a null value
                // writes no element.
                WriteElementString("RawMicr", "", ((string)o.RawMicr));
                WriteElementString("ItemTypeName", "", ((string)o.ItemTypeName));
                // Amount is converted to long, then narrowed to int before formatting, the range
                // Reader parses with ToInt32. Example: 1250 writes 1250.
                WriteElementStringRaw("Amount", "", System.Xml.XmlConvert.ToString((int)(long)o.Amount));
                WriteElementString("AmountType", "", Write6_AmountType(((AmountType)o.AmountType)));
                WriteElementStringRaw("UserEdited", "", System.Xml.XmlConvert.ToString((System.Boolean)o.UserEdited));
                if ((o.Analysis != null) && (o.Analysis.CaptureErrors != null))
                {
                    foreach (object strObject in o.Analysis.CaptureErrors)
                    {
                        CaptureError error = strObject as CaptureError;
                        if (error != null)
                        {
                            WriteElementString(error.Name, string.Empty, System.Xml.XmlConvert.ToString((System.Boolean)true));
                        }
                    }
                }
                // Fields is written by CaptureFieldDictionary's own IXmlSerializable
                // implementation inside a Fields element; isNullable false means a null Fields
                // gets no nil marker.
                WriteSerializable((System.Xml.Serialization.IXmlSerializable)o.Fields, "Fields", "", false);
                // Image bytes are written as base64 text, which Reader decodes with
                // ToByteArrayBase64.
                WriteElementStringRaw("BackBitonalBytes", "", FromByteArrayBase64(o.BackBitonalBytes));
                WriteElementStringRaw("BackGrayscaleBytes", "", FromByteArrayBase64(o.BackGrayscaleBytes));
                WriteElementStringRaw("FrontBitonalBytes", "", FromByteArrayBase64(o.FrontBitonalBytes));
                WriteElementStringRaw("FrontGrayscaleBytes", "", FromByteArrayBase64(o.FrontGrayscaleBytes));

                // The run's CaptureSequenceBase comes just before the item's own CaptureSequence,
                // and only when a run was passed.
                if (runTransmission != null)
                {
                    WriteElementStringRaw("CaptureSequenceBase", "", System.Xml.XmlConvert.ToString((System.Double)runTransmission.CaptureSequenceBase));
                }
                WriteElementStringRaw("CaptureSequence", "", System.Xml.XmlConvert.ToString((System.Double)o.CaptureSequence));
                // Stage is written by name through Write7_ProcessingStage.
                WriteElementString("Stage", "", Write7_ProcessingStage(((ProcessingStage)o.Stage)));
                WriteElementStringRaw("Level", "", System.Xml.XmlConvert.ToString((System.Int32)o.Level));
                // Analysis is written with isNullable false, so a null Analysis produces no
                // element, and with needType false, so a subclass of CaptureItemAnalysis throws.
                Write9_CaptureItemAnalysis("Analysis", "", o.Analysis, false, false);
                // Closes the PhysicalItem element opened above.
                WriteEndElement(o);
            }

            /// <summary>
            /// Writes a CaptureItemAnalysis in the order Status, IqaResults, RecognitionResults,
            /// CaptureErrors, IsDuplicate, Rotation.
            /// </summary>
            private void Write9_CaptureItemAnalysis(string n, string ns, Syrinex.Direct.Utility.CaptureItemAnalysis o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                // Without needType, the runtime type must be exactly CaptureItemAnalysis.
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(Syrinex.Direct.Utility.CaptureItemAnalysis)))
                    {
                        throw CreateUnknownTypeException(o);
                    }
                }
                WriteStartElement(n, ns, o);
                if (needType) WriteXsiType("CaptureItemAnalysis", "");
                // Status is written by name through Write10_AnalysisStatus.
                WriteElementString("Status", "", Write10_AnalysisStatus(((Syrinex.Direct.Utility.AnalysisStatus)o.Status)));
                // A null IqaResults or RecognitionResults writes nothing since isNullable is
                // false, and Read9_CaptureItemAnalysis then leaves those members at their
                // defaults.
                Write11_ImageQualityResults("IqaResults", "", ((Syrinex.Direct.Utility.ImageQualityResults)o.IqaResults), false, false);
                Write14_CarLarResults("RecognitionResults", "", ((Syrinex.Direct.Utility.CarLarResults)o.RecognitionResults), false, false);
                System.Collections.Specialized.StringCollection a_6 = (System.Collections.Specialized.StringCollection)o.CaptureErrors;
                // A null CaptureErrors collection writes no element; each entry becomes a string
                // child, with null entries as xsi:nil.
                if (a_6 != null)
                {
                    WriteStartElement("CaptureErrors", "");
                    for (int ia = 0; ia < a_6.Count; ia++)
                    {
                        WriteNullableStringLiteral("string", "", ((string)a_6[ia]));
                    }
                    WriteEndElement();
                }
                // IsDuplicate is written as XmlConvert boolean text.
                WriteElementStringRaw("IsDuplicate", "", System.Xml.XmlConvert.ToString((System.Boolean)o.IsDuplicate));
                // Rotation is written by name through Write15_DreamRotation.
                WriteElementString("Rotation", "", Write15_DreamRotation(((Syrinex.Direct.Utility.DreamRotation)o.Rotation)));
                WriteEndElement(o);
            }

            private string Write10_AnalysisStatus(Syrinex.Direct.Utility.AnalysisStatus v)
            {
                string s = null;
                switch (v)
                {
                    case Syrinex.Direct.Utility.AnalysisStatus.NotApplicable: s = @"NotApplicable"; break;
                    case Syrinex.Direct.Utility.AnalysisStatus.Failed: s = @"Failed"; break;
                    case Syrinex.Direct.Utility.AnalysisStatus.Passed: s = @"Passed"; break;
                    case Syrinex.Direct.Utility.AnalysisStatus.Pending: s = @"Pending"; break;
                    case Syrinex.Direct.Utility.AnalysisStatus.Override: s = @"Override"; break;
                    case Syrinex.Direct.Utility.AnalysisStatus.Disabled: s = @"Disabled"; break;
                    default: s = System.Convert.ToInt64(v).ToString(); break;
                }
                return s;
            }

            /// <summary>
            /// Writes Passed, Iqa1 and Iqa2. There is no exact-type check, so a subclass is written
            /// with only these members.
            /// </summary>
            private void Write11_ImageQualityResults(string n, string ns, Syrinex.Direct.Utility.ImageQualityResults o, bool isNullable, bool needType)
            {
                // Null gives a nil element only when isNullable is set.
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                WriteStartElement(n, ns, o);
                if (needType) WriteXsiType("ImageQualityResults", "");
                WriteElementStringRaw("Passed", "", System.Xml.XmlConvert.ToString((System.Boolean)o.Passed));
                WriteElementStringRaw("Iqa1", "", System.Xml.XmlConvert.ToString((System.Int32)o.Iqa1));
                WriteElementStringRaw("Iqa2", "", System.Xml.XmlConvert.ToString((System.Int32)o.Iqa2));
                WriteEndElement(o);
            }

            /// <summary>
            /// Writes AnalysisResult. With needType false, a CarLarResults or ImageQualityResults
            /// runtime type is forwarded to its writer with xsi:type, and any other subclass
            /// throws.
            /// </summary>
            private void Write12_AnalysisResult(string n, string ns, Syrinex.Direct.Utility.AnalysisResult o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(Syrinex.Direct.Utility.AnalysisResult)))
                    {
                        if (t == typeof(Syrinex.Direct.Utility.CarLarResults))
                        {
                            Write14_CarLarResults(n, ns, (Syrinex.Direct.Utility.CarLarResults)o, isNullable, true);
                            return;
                        }
                        if (t == typeof(Syrinex.Direct.Utility.ImageQualityResults))
                        {
                            Write11_ImageQualityResults(n, ns, (Syrinex.Direct.Utility.ImageQualityResults)o, isNullable, true);
                            return;
                        }
                        throw CreateUnknownTypeException(o);
                    }
                }
                // The base type itself writes only Passed.
                WriteStartElement(n, ns, o);
                if (needType) WriteXsiType("AnalysisResult", "");
                WriteElementStringRaw("Passed", "", System.Xml.XmlConvert.ToString((System.Boolean)o.Passed));
                WriteEndElement(o);
            }

            /// <summary>
            /// Writes Passed, Id as escaped text, and EngineName; without needType the runtime type
            /// must be exactly CarLarResults.
            /// </summary>
            private void Write14_CarLarResults(string n, string ns, Syrinex.Direct.Utility.CarLarResults o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(Syrinex.Direct.Utility.CarLarResults)))
                    {
                        throw CreateUnknownTypeException(o);
                    }
                }
                WriteStartElement(n, ns, o);
                if (needType) WriteXsiType("CarLarResults", "");
                WriteElementStringRaw("Passed", "", System.Xml.XmlConvert.ToString((System.Boolean)o.Passed));
                // Id is text here, so it uses the escaping WriteElementString; a null Id writes no
                // element.
                WriteElementString("Id", "", ((string)o.Id));
                string[] a_59 = null;
                if (a_59 != null)
                {
                    WriteStartElement("Results", "");
                    for (int ia = 0; ia < a_59.Length; ia++)
                    {
                        WriteNullableStringLiteral("string", "", ((string)a_59[ia]));
                    }
                    WriteEndElement();
                }
                // A null EngineName writes no element.
                WriteElementString("EngineName", "", ((string)o.EngineName));
                WriteEndElement(o);
            }

            /// <summary>
            /// Named values map to their names; other values become their Int64 number as text,
            /// which Read15_DreamRotation rejects.
            /// </summary>
            private string Write15_DreamRotation(Syrinex.Direct.Utility.DreamRotation v)
            {
                string s = null;
                switch (v)
                {
                    case Syrinex.Direct.Utility.DreamRotation.None: s = @"None"; break;
                    case Syrinex.Direct.Utility.DreamRotation.Rotate180: s = @"Rotate180"; break;
                    case Syrinex.Direct.Utility.DreamRotation.SwitchFrontBack: s = @"SwitchFrontBack"; break;
                    case Syrinex.Direct.Utility.DreamRotation.Rotate180AndSwitchFrontBack: s = @"Rotate180AndSwitchFrontBack"; break;
                    default: s = System.Convert.ToInt64(v).ToString(); break;
                }
                return s;
            }

            /// <summary>
            /// Overload without an owning run.
            /// </summary>
            private void Write16_VirtualItem(string n, string ns, VirtualItem o, bool isNullable, bool needType)
            {
                Write16_VirtualItem(null, n, ns, o, isNullable, needType);
            }

            /// <summary>
            /// Same layout as Write8_PhysicalItem, including run-level fields when runTransmission
            /// is given, but with no CaptureErrors entries and no Analysis element.
            /// </summary>
            private void Write16_VirtualItem(CaptureRunTransmission runTransmission, string n, string ns, VirtualItem o, bool isNullable, bool needType)
            {
                if (o == null)
                {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                // Without needType, the runtime type must be exactly VirtualItem.
                if (!needType)
                {
                    System.Type t = o.GetType();
                    if (!(t == typeof(VirtualItem)))
                    {
                        throw CreateUnknownTypeException(o);
                    }
                }
                WriteStartElement(n, ns, o);
                if (needType) WriteXsiType("VirtualItem", "");
                WriteElementStringRaw("Id", "", System.Xml.XmlConvert.ToString((System.Guid)o.Id));
                WriteElementStringRaw("Created", "", FromDateTime(o.Created));
                WriteElementStringRaw("IsCancelled", "", System.Xml.XmlConvert.ToString((System.Boolean)o.Cancelled));
                WriteElementString("Origin", "", Write3_DirectClientApplication(((DirectClientApplication)o.Origin)));

                // Run-level fields are copied into the item only when an owning run was passed,
                // under the same names as in Write8_PhysicalItem.
                if (runTransmission != null)
                {
                    WriteElementStringRaw("CaptureTransmissionGuid", "", System.Xml.XmlConvert.ToString((System.Guid)runTransmission.Id));
                    WriteElementString("CaptureServerName", "", ((string)runTransmission.CaptureServerName));
                    WriteElementStringRaw("ProcessingDate", "", FromDateTime(runTransmission.ProcessingDate));
                    WriteElementStringRaw("TransmissionDate", "", FromDateTime(runTransmission.TransmissionDate));
                    WriteElementStringRaw("RunItemCount", "", System.Xml.XmlConvert.ToString((System.Int32)runTransmission.RunItemCount));
                    WriteElementStringRaw("TransmissionItemCount", "", System.Xml.XmlConvert.ToString((System.Int32)runTransmission.TransmissionItemCount));
                    WriteElementStringRaw("CaptureRunGuid", "", System.Xml.XmlConvert.ToString((System.Guid)runTransmission.RunId));
                }

                WriteElementString("RawMicr", "", ((string)o.RawMicr));
                WriteElementString("ItemTypeName", "", ((string)o.ItemTypeName));
                // Amount is narrowed to int exactly as in Write8_PhysicalItem.
                WriteElementStringRaw("Amount", "", System.Xml.XmlConvert.ToString((int)(long)o.Amount));
                WriteElementString("AmountType", "", Write6_AmountType(((AmountType)o.AmountType)));
                WriteElementStringRaw("UserEdited", "", System.Xml.XmlConvert.ToString((System.Boolean)o.UserEdited));
                // Fields is written by its own IXmlSerializable implementation.
                WriteSerializable((System.Xml.Serialization.IXmlSerializable)o.Fields, "Fields", "", false);
                WriteElementStringRaw("BackBitonalBytes", "", FromByteArrayBase64(o.BackBitonalBytes));
                WriteElementStringRaw("BackGrayscaleBytes", "", FromByteArrayBase64(o.BackGrayscaleBytes));
                WriteElementStringRaw("FrontBitonalBytes", "", FromByteArrayBase64(o.FrontBitonalBytes));
                WriteElementStringRaw("FrontGrayscaleBytes", "", FromByteArrayBase64(o.FrontGrayscaleBytes));
                // The run's CaptureSequenceBase precedes the item's CaptureSequence only when a
                // run was passed.
                if (runTransmission != null)
                {
                    WriteElementStringRaw("CaptureSequenceBase", "", System.Xml.XmlConvert.ToString((System.Double)runTransmission.CaptureSequenceBase));
                }
                WriteElementStringRaw("CaptureSequence", "", System.Xml.XmlConvert.ToString((System.Double)o.CaptureSequence));
                WriteElementString("Stage", "", Write7_ProcessingStage(((ProcessingStage)o.Stage)));
                WriteElementStringRaw("Level", "", System.Xml.XmlConvert.ToString((System.Int32)o.Level));
                // Closes the VirtualItem element.
                WriteEndElement(o);
            }

            /// <summary>
            /// No callbacks are registered; each type is written by the methods above.
            /// </summary>
            protected override void InitCallbacks()
            {
            }

            /// <summary>
            /// Document entry point. It starts the document and writes a nil CaptureRunTransmission
            /// root for null; otherwise it writes the run with needType false, so only an exact
            /// CaptureRunTransmission is accepted. The LinkDemand requires full trust from callers
            /// that link to this method.
            /// </summary>
            [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
            protected internal void Write17_CaptureRunTransmission(object o)
            {
                WriteStartDocument();
                if (o == null)
                {
                    // Null root: an xsi:nil element is written and nothing else.
                    WriteNullTagLiteral(@"CaptureRunTransmission", @"");
                    return;
                }
                // Marks the next element as the document's top-level element before the run is
                // written.
                TopLevelElement();
                Write1_CaptureRunTransmission(@"CaptureRunTransmission", @"", ((CaptureRunTransmission)o), true, false);
            }
        }
    }
}
