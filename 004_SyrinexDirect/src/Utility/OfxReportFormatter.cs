/*
 * Builds an OFX bank statement response as an XmlDocument from the rows of an OfxReportDataStore.
 * CreateOFXStructure first lays out the empty element tree with default status values.
 * FormatReport then puts the OFX processing instruction in front of it by re-parsing the document
 * text, fills the sign-on and account fields from the data store, and appends one STMTTRN per row
 * of the first table. The data store is shared state: FormatReport sets its RowIndex before each
 * row's reads, so those reads must follow the assignment.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Logic for formatting the OFX report
    /// </summary>
    public class OfxReportFormatter : ReportFormatter
    {
        /// <summary>
        /// Source of every value in the report; FormatReport walks its reportDS.Tables[0] rows by
        /// moving RowIndex.
        /// </summary>
        private OfxReportDataStore ofxDataStore;

        public OfxReportFormatter(OfxReportDataStore ofxReportDS)
        {
            ofxDataStore = ofxReportDS;
        }
        
        public override XmlDocument FormatReport()
        {
            XmlDocument doc = CreateOFXStructure();


            // Hardcode the OFX header.
            // .Net doesn't allow you to create a comment node after the document element
            ASCIIEncoding asen = new System.Text.ASCIIEncoding();
            // At this point the skeleton holds only fixed ASCII tag names, digits and words, so
            // ASCII encoding leaves its text unchanged.
            byte[] _encodedBytes = asen.GetBytes(doc.InnerXml.ToString());


            string _ofxHeader = "<?OFX OFXHEADER=\"200\" VERSION=\"200\" SECURITY=\"NONE\" OLDFILEUID=\"NONE\" NEWFILEUID=\"NONE\"?>";
            // The header is pure ASCII, so its character length equals its byte length, which the
            // size of the combined array relies on.
            byte[] _ofxBeginningBytes = asen.GetBytes(_ofxHeader);

            //Combine the 2 byte arrays with the OFX header posiontioned at the start of the OFX file.
            byte[] _concatenationArray = new byte[_encodedBytes.Length + _ofxHeader.Length];
            System.Array.Copy(_ofxBeginningBytes, 0, _concatenationArray, 0, _ofxBeginningBytes.Length);
            System.Array.Copy(_encodedBytes, 0, _concatenationArray, _ofxBeginningBytes.Length, _encodedBytes.Length);
            // Assigning InnerXml re-parses the combined text and replaces the whole document, so
            // the processing instruction becomes a sibling before the OFX root and every node
            // created earlier is discarded; all lookups below run against the new tree.
            doc.InnerXml = asen.GetString(_concatenationArray);


            // These fields were set by CreateOFXStructure and are written again on the re-parsed
            // tree; DTSERVER gets the current local time as 14 digits, year through second.
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/DTSERVER").InnerText = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/STATUS/CODE").InnerText = "0";
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/STATUS/SEVERITY").InnerText = "INFO";
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/LANGUAGE").InnerText = "ENG";


            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STATUS/CODE").InnerText = "0";
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STATUS/SEVERITY").InnerText = "INFO";
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/CURDEF").InnerText = "USD";
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/LEDGERBAL/BALAMT").InnerText = "0";
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/LEDGERBAL/DTASOF").InnerText = System.DateTime.Now.ToString("yyyyMMddHHmmss");

            // Field names and elements differ: DefaultRoutingNumber fills FID, RoutingNumber fills
            // BANKID, DepositID feeds TRNUID and Account fills ACCTID.
            string _institutionName = ofxDataStore.GetFieldValue("InstitutionName");
            string _organizationId = ofxDataStore.GetFieldValue("DepositID");
            string _routingNumber = ofxDataStore.GetFieldValue("RoutingNumber");
            string _accountNumber = ofxDataStore.GetFieldValue("Account");
            string _accountType = ofxDataStore.GetAccountType();
            string _startdate = ofxDataStore.GetFieldValue("StartDate");
            // Convert.ToDateTime parses with the current culture; text it cannot parse throws
            // FormatException and aborts the report before anything is returned.
            DateTime _dtStart = System.Convert.ToDateTime(_startdate);
            string _enddate = ofxDataStore.GetFieldValue("EndDate");
            DateTime _dtEnd = System.Convert.ToDateTime(_enddate);
            string _intuitBrandingID = ofxDataStore.GetFieldValue("IntuitBrandingID");
            string _financialInstitutionID = ofxDataStore.GetFieldValue("DefaultRoutingNumber");
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/FI/FID").InnerText = _financialInstitutionID;
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/FI/ORG").InnerText = _institutionName;
            doc.SelectSingleNode("OFX/SIGNONMSGSRSV1/SONRS/INTU.BID").InnerText = _intuitBrandingID;
            // Hyphens are stripped, so "12-34-56" becomes "123456".
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/TRNUID").InnerText = _organizationId.Replace("-", "");
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKACCTFROM/BANKID").InnerText = _routingNumber;
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKACCTFROM/ACCTID").InnerText = _accountNumber;
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKACCTFROM/ACCTTYPE").InnerText = _accountType.ToUpper();
            // Only the yyyyMMddHHmmss form is written; a date given without a time gets 000000 for
            // its time part.
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKTRANLIST/DTSTART").InnerText = _dtStart.ToString("yyyyMMddHHmmss");
            doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKTRANLIST/DTEND").InnerText = _dtEnd.ToString("yyyyMMddHHmmss");

           
            // Rows are emitted in table order; with zero rows BANKTRANLIST keeps only DTSTART and
            // DTEND.
            for (int i = 0; i < ofxDataStore.reportDS.Tables[0].Rows.Count; i++)
            {
                // RowIndex is set first so that every read below in this pass refers to row i.
                ofxDataStore.RowIndex = i;
                string _amountType = ofxDataStore.GetFieldValue("AmountType").ToUpper();
                string _transmissionDate = ofxDataStore.GetFieldValue("TransmissionDate");
                DateTime _dtTransmissionDate = System.Convert.ToDateTime(_transmissionDate);
                string _transmissionAmount = ofxDataStore.GetAmount();
                string _itemId = ofxDataStore.GetFieldValue("itemId").Replace("-", "");
                string _serial = ofxDataStore.GetFieldValue("serial");

                // New STMTTRN elements are appended after DTSTART, DTEND and the elements of
                // earlier rows.
                XmlNode xnTransactions = doc.SelectSingleNode("OFX/BANKMSGSRSV1/STMTTRNRS/STMTRS/BANKTRANLIST");
                XmlNode xnStmt = doc.CreateNode(XmlNodeType.Element, "STMTTRN", "");

                XmlNode xnTrnType = doc.CreateNode(XmlNodeType.Element, "TRNTYPE", "");
                xnTrnType.InnerText = _amountType;

                XmlNode xnTrnDate = doc.CreateNode(XmlNodeType.Element, "DTPOSTED", "");
                xnTrnDate.InnerText = _dtTransmissionDate.ToString("yyyyMMddHHmmss");

                XmlNode xnTrnAmount = doc.CreateNode(XmlNodeType.Element, "TRNAMT", "");
                // Only the dollar sign is removed, so "$1,234.50" becomes "1,234.50"; any other
                // formatting from GetAmount stays.
                xnTrnAmount.InnerText = _transmissionAmount.ToString().Replace("$", "");

                XmlNode xnFitId = doc.CreateNode(XmlNodeType.Element, "FITID", "");
                xnFitId.InnerText = _itemId.ToString();

                XmlNode xnTrnSerial = doc.CreateNode(XmlNodeType.Element, "CHECKNUM", "");
                // An empty serial writes CHECKNUM as 0 rather than leaving the element blank.
                if(_serial == string.Empty)
                {
                    xnTrnSerial.InnerText = "0";
                }
                else
                {
                    xnTrnSerial.InnerText = _serial;
                }

                // The append order fixes the child order inside each STMTTRN: TRNTYPE, DTPOSTED,
                // TRNAMT, FITID, CHECKNUM.
                xnStmt.AppendChild(xnTrnType);
                xnStmt.AppendChild(xnTrnDate);
                xnStmt.AppendChild(xnTrnAmount);
                xnStmt.AppendChild(xnFitId);
                xnStmt.AppendChild(xnTrnSerial);
                xnTransactions.AppendChild(xnStmt);
            }        
            return doc;
        }

        /// <summary>
        /// Builds the unfilled tree that FormatReport completes; CreateNode gets an empty namespace
        /// URI, so the elements carry no namespace and the plain XPath paths in FormatReport match
        /// them.
        /// </summary>
        public XmlDocument CreateOFXStructure()
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement xOfx = xDoc.CreateElement("OFX");

            //HeaderText: <?OFX OFXHEADER="200" VERSION="200" SECURITY="NONE" OLDFILEUID="NONE" NEWFILEUID="NONE"?> this text is setup later.


            XmlNode xnMsgSet = xDoc.CreateNode(XmlNodeType.Element, "SIGNONMSGSRSV1", "");
            XmlNode xnSonrs = xDoc.CreateNode(XmlNodeType.Element, "SONRS", "");


            XmlNode xnStatus = xDoc.CreateNode(XmlNodeType.Element, "STATUS", "");

            XmlNode xnCode = xDoc.CreateNode(XmlNodeType.Element, "CODE", "");
            xnCode.InnerText = "0";

            XmlNode xnSeverity = xDoc.CreateNode(XmlNodeType.Element, "SEVERITY", "");
            xnSeverity.InnerText = "INFO";
            // STATUS joins SONRS before its own children are added, which AppendChild allows;
            // SONRS ends up ordered STATUS, DTSERVER, LANGUAGE, FI, INTU.BID.
            xnSonrs.AppendChild(xnStatus);
            xnStatus.AppendChild(xnCode);
            xnStatus.AppendChild(xnSeverity);


            XmlNode xnDTServer = xDoc.CreateNode(XmlNodeType.Element, "DTSERVER", "");
            xnDTServer.InnerText = System.DateTime.Now.ToString("yyyyMMddHHmmss");

            XmlNode xnLanguage = xDoc.CreateNode(XmlNodeType.Element, "LANGUAGE", "");
            xnLanguage.InnerText = "ENG";


            XmlNode xnFi = xDoc.CreateNode(XmlNodeType.Element, "FI", "");

            XmlNode xnOrg = xDoc.CreateNode(XmlNodeType.Element, "ORG", "");
            XmlNode xnFid = xDoc.CreateNode(XmlNodeType.Element, "FID", "");
            xnFi.AppendChild(xnOrg);
            // FI holds ORG before FID; both stay empty until FormatReport fills them.
            xnFi.AppendChild(xnFid);

            XmlNode xnIntuitBID = xDoc.CreateNode(XmlNodeType.Element, "INTU.BID", "");


            xnSonrs.AppendChild(xnDTServer);
            xnSonrs.AppendChild(xnLanguage);
            xnSonrs.AppendChild(xnFi);
            xnSonrs.AppendChild(xnIntuitBID);

            xnMsgSet.AppendChild(xnSonrs);

            XmlNode xnBankMsgSet = xDoc.CreateNode(XmlNodeType.Element, "BANKMSGSRSV1", "");
            XmlNode xnStmtTrnRs = xDoc.CreateNode(XmlNodeType.Element, "STMTTRNRS", "");


            // TRNUID is left empty here and comes first in STMTTRNRS; FormatReport fills it from
            // DepositID.
            XmlNode xnTransactionUID = xDoc.CreateNode(XmlNodeType.Element, "TRNUID", "");

            XmlNode xnStatus1 = xDoc.CreateNode(XmlNodeType.Element, "STATUS", "");

            XmlNode xnCode1 = xDoc.CreateNode(XmlNodeType.Element, "CODE", "");
            xnCode1.InnerText = "0";

            XmlNode xnSeverity1 = xDoc.CreateNode(XmlNodeType.Element, "SEVERITY", "");
            xnSeverity1.InnerText = "INFO";

            xnStatus1.AppendChild(xnCode1);
            xnStatus1.AppendChild(xnSeverity1);

            xnStmtTrnRs.AppendChild(xnTransactionUID);
            xnStmtTrnRs.AppendChild(xnStatus1);

            XmlNode xnStmtRs = xDoc.CreateNode(XmlNodeType.Element, "STMTRS", "");

            XmlNode xnCurDef = xDoc.CreateNode(XmlNodeType.Element, "CURDEF", "");
            xnCurDef.InnerText = "USD";

            xnStmtRs.AppendChild(xnCurDef);

            XmlNode xnAccountFrom = xDoc.CreateNode(XmlNodeType.Element, "BANKACCTFROM", "");

            XmlNode xnBankID = xDoc.CreateNode(XmlNodeType.Element, "BANKID", "");
            XmlNode xnAccountID = xDoc.CreateNode(XmlNodeType.Element, "ACCTID", "");
            XmlNode xnAccountType = xDoc.CreateNode(XmlNodeType.Element, "ACCTTYPE", "");

            xnAccountFrom.AppendChild(xnBankID);
            xnAccountFrom.AppendChild(xnAccountID);
            xnAccountFrom.AppendChild(xnAccountType);

            xnStmtRs.AppendChild(xnAccountFrom);

            XmlNode xnBankTranList = xDoc.CreateNode(XmlNodeType.Element, "BANKTRANLIST", "");
            XmlNode xnDtStart = xDoc.CreateNode(XmlNodeType.Element, "DTSTART", "");

            XmlNode xnDtEnd = xDoc.CreateNode(XmlNodeType.Element, "DTEND", "");

            xnBankTranList.AppendChild(xnDtStart);
            xnBankTranList.AppendChild(xnDtEnd);

            xnStmtRs.AppendChild(xnBankTranList);

            // LEDGERBAL starts with a zero balance dated now; it is attached to STMTRS only in the
            // block below.
            XmlNode xnLedgerBAL = xDoc.CreateNode(XmlNodeType.Element, "LEDGERBAL", "");

            XmlNode xnBalAmt = xDoc.CreateNode(XmlNodeType.Element, "BALAMT", "");
            xnBalAmt.InnerText = "0";

            XmlNode xnBalDate = xDoc.CreateNode(XmlNodeType.Element, "DTASOF", "");
            xnBalDate.InnerText = System.DateTime.Now.ToString("yyyyMMddHHmmss");

            xnLedgerBAL.AppendChild(xnBalAmt);
            xnLedgerBAL.AppendChild(xnBalDate);



            xnBankMsgSet.AppendChild(xnStmtTrnRs);

            // BANKACCTFROM and BANKTRANLIST were already appended above; AppendChild on a node
            // already in the tree moves it to the end, so STMTRS ends up ordered CURDEF,
            // BANKACCTFROM, BANKTRANLIST, LEDGERBAL.
            xnStmtRs.AppendChild(xnAccountFrom);
            xnStmtRs.AppendChild(xnBankTranList);
            xnStmtRs.AppendChild(xnLedgerBAL);

            // STMTRS follows TRNUID and STATUS inside STMTTRNRS, and the two message sets are
            // attached under OFX with sign-on first.
            xnStmtTrnRs.AppendChild(xnStmtRs);
            xOfx.AppendChild(xnMsgSet);
            xOfx.AppendChild(xnBankMsgSet);
            xDoc.AppendChild(xOfx);
            return xDoc;
        }
    }
}
