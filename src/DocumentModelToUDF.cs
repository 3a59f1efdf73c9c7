/*
 * Converts a DevExpress rich-edit DocumentModel into a UDF XML template and writes it as a zip
 * archive to a caller-supplied stream. Do runs the steps in a fixed order. InitXmlDoc builds the
 * template root and an empty content node. The page format comes from the first section and the
 * style list from the paragraph styles. The elements come from walking every paragraph, with
 * TabloEkle recursing through tables and their nested tables. AddParagraph appends each run's text
 * to the shared sbContent buffer and records its position in content elements, using indexCounter
 * as the running offset; the finished buffer then becomes one CDATA section and the document is
 * zipped into the output.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraRichEdit.Model;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// Call Do only once per instance. sbContent is created in the constructor and never cleared,
    /// while indexCounter restarts at zero on each conversion, so offsets match the buffer only on
    /// the first call.
    /// </summary>
    public class DocumentModelToUDF
    {
        /// <summary>
        /// The model must have at least one section, because its first section is read here and its
        /// paragraph range sets where the element walk starts.
        /// </summary>
        public DocumentModelToUDF(DocumentModel Model, Stream OutputStream)
        {
            this.myDocModel = Model;
            this.outputStream = OutputStream;

            // The page format comes from the first section; the elements are built from the
            // paragraphs of every section.
            this.currentSection = myDocModel.Sections[new SectionIndex(0)];
            // en-US formatting makes point values print with a period as the decimal separator,
            // for example "72.00", whatever the machine culture is.
            this.culture = new CultureInfo("en-US");
            sbContent = new StringBuilder(8192);
        }
        /// <summary>
        /// Read throughout: Sections, ParagraphStyles and the ActivePieceTable's tables, paragraphs
        /// and runs all come from here.
        /// </summary>
        private DocumentModel myDocModel;
        /// <summary>
        /// Only the first section is kept. CreateElementsWithTables still reads the last section
        /// directly to find where the walk stops.
        /// </summary>
        private Section currentSection;
        /// <summary>
        /// The xml document.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// The template node.
        /// </summary>
        private XmlNode templateNode;

        /// <summary>
        /// The content node.
        /// </summary>
        private XmlNode contentNode;

        private CultureInfo culture;
        private StringBuilder sbContent;

        /// <summary>
        /// The zip archive is written here by SaveXMLAsZipFile; this class never disposes the
        /// stream.
        /// </summary>
        private Stream outputStream;

        /// <summary>
        /// The parse converts richtext to udf.
        /// </summary>
        public void Do()
        {
            // InitXmlDoc must run first because every later step creates nodes from xmlDoc and
            // appends them under templateNode.
            InitXmlDoc();
            CreatePropertiesElement();
            CreateStyles();
            // Because of this append order, the template's children appear as content, properties,
            // styles and elements, even though content gets its CDATA last.
            CreateElementsWithTables();
            // The CDATA text is built only after CreateElementsWithTables has filled sbContent,
            // because every content element's startOffset and length point into this one string.
            XmlCDataSection cdataContent = xmlDoc.CreateCDataSection(sbContent.ToString());
            contentNode.AppendChild(cdataContent);
            // The save comes last so the zipped XML already holds the CDATA text.
            SaveXMLAsZipFile();
        }

        /// <summary>
        /// The initialize xml doc with xml declaration, root node and content node.
        /// </summary>
        private void InitXmlDoc()
        {
            // Each call replaces xmlDoc. Nodes are then created from this document only, which is
            // what AppendChild requires.
            this.xmlDoc = new XmlDocument();
            XmlNode xmlNode = this.xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            this.xmlDoc.AppendChild(xmlNode);
            // The format_id value is written as a fixed literal.
            this.templateNode = this.xmlDoc.CreateElement("template");
            this.templateNode.Attributes.Append(CreateAttribute("format_id", "1.7"));
            this.xmlDoc.AppendChild(this.templateNode);
            this.contentNode = this.xmlDoc.CreateElement("content");
            // The content element is the template's first child and stays empty until Do adds the
            // CDATA.
            this.templateNode.AppendChild(this.contentNode);
        }

        /// <summary>
        /// The create attribute.
        /// </summary>
        /// <param name="Name">
        /// The name.
        /// </param>
        /// <param name="Value">
        /// The value.
        /// </param>
        /// <returns>
        /// The System.Xml.XmlAttribute.
        /// </returns>
        private XmlAttribute CreateAttribute(string Name, string Value)
        {
            // The attribute is owned by xmlDoc but not yet attached; the caller appends it.
            // Special characters in Value are escaped when the document is saved.
            XmlAttribute xmlAttribute = this.xmlDoc.CreateAttribute(Name);
            xmlAttribute.Value = Value;
            return xmlAttribute;
        }

        /// <summary>
        /// The create properties element.
        /// <pageFormat mediaSizeName="1" leftMargin="72.0" rightMargin="72.0" topMargin="72.0" bottomMargin="72.0" paperOrientation="1" headerOffset="35.4" footerOffset="35.4"/>
        /// </summary>
        private void CreatePropertiesElement()
        {
            // Margins and offsets are stored in twips and written in points through TwipsToPoints;
            // for example, a left margin of 1440 twips becomes leftMargin="72.00".
            XmlNode xmlNode = this.xmlDoc.CreateElement("properties");
            XmlNode xmlPageFormatNode = this.xmlDoc.CreateElement("pageFormat");
            // mediaSizeName is written as the same literal whatever the section's page size is.
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("mediaSizeName", "1"));
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("leftMargin", TwipsToPoints(currentSection.Margins.Left).ToString(culture)));
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("rightMargin", TwipsToPoints(currentSection.Margins.Right).ToString(culture)));
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("topMargin", TwipsToPoints(currentSection.Margins.Top).ToString(culture)));
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("bottomMargin", TwipsToPoints(currentSection.Margins.Bottom).ToString(culture)));
            if (currentSection.Page.Landscape)
                //landscape
                xmlPageFormatNode.Attributes.Append(this.CreateAttribute("paperOrientation", "0"));
            else
                //portrait
                xmlPageFormatNode.Attributes.Append(this.CreateAttribute("paperOrientation", "1"));
            // Header and footer offsets use the same twips-to-points conversion as the margins.
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("headerOffset", TwipsToPoints(currentSection.Margins.HeaderOffset).ToString(culture)));
            xmlPageFormatNode.Attributes.Append(this.CreateAttribute("footerOffset", TwipsToPoints(currentSection.Margins.FooterOffset).ToString(culture)));
            xmlNode.AppendChild(xmlPageFormatNode);
            this.templateNode.AppendChild(xmlNode);

        }

        /// <summary>
        /// Writes one style element per paragraph style, in collection order. The style name fills
        /// both name and description.
        /// </summary>
        private void CreateStyles()
        {
            XmlNode xmlStylesNode = this.xmlDoc.CreateElement("styles");
            foreach (ParagraphStyle item in myDocModel.ParagraphStyles)
            {
                XmlNode xmlStyleNode = this.xmlDoc.CreateElement("style");
                xmlStyleNode.Attributes.Append(this.CreateAttribute("name", item.StyleName));
                xmlStyleNode.Attributes.Append(this.CreateAttribute("description", item.StyleName));
                xmlStyleNode.Attributes.Append(this.CreateAttribute("size", item.CharacterProperties.FontSize.ToString()));
                xmlStyleNode.Attributes.Append(this.CreateAttribute("family", item.CharacterProperties.FontName));

                // Bold, italic and underline are always written explicitly here. Content elements,
                // by contrast, write them only where a run differs from its style.
                if (item.CharacterProperties.FontBold)
                    xmlStyleNode.Attributes.Append(this.CreateAttribute("bold", "true"));
                else
                    xmlStyleNode.Attributes.Append(this.CreateAttribute("bold", "false"));
                if (item.CharacterProperties.FontItalic)
                    xmlStyleNode.Attributes.Append(this.CreateAttribute("italic", "true"));
                else
                    xmlStyleNode.Attributes.Append(this.CreateAttribute("italic", "false"));
                // Any underline type other than None is written as "true", so the kind of
                // underline is not kept.
                if (item.CharacterProperties.FontUnderlineType == UnderlineType.None)
                    xmlStyleNode.Attributes.Append(this.CreateAttribute("underline", "false"));
                else
                    xmlStyleNode.Attributes.Append(this.CreateAttribute("underline", "true"));
                xmlStylesNode.AppendChild(xmlStyleNode);
            }
            this.templateNode.AppendChild(xmlStylesNode);
        }

        /// <summary>
        /// This is the running offset into sbContent. Every append in AddParagraph raises it by the
        /// number of characters appended, so it equals sbContent.Length during the element walk.
        /// </summary>
        private int indexCounter;
        private void CreateElementsWithTables()
        {
            // Children of each returned wrapper are cloned into this node. AppendChild on a node
            // that is already in a tree moves it out, which would shrink ChildNodes while the
            // index loop is running.
            XmlNode xmlElementsNode = this.xmlDoc.CreateElement("elements");
            XmlNode xmlTempNode = null;
            // Reset here because offsets must start at zero to match the CDATA text, which begins
            // empty.
            indexCounter = 0;
            ParagraphIndex index = currentSection.FirstParagraphIndex;
            ParagraphIndex sonParagraf = myDocModel.Sections[new SectionIndex(myDocModel.Sections.Count - 1)].LastParagraphIndex;
            // The loop moves either one paragraph at a time or past a whole table; TabloEkle sets
            // index to the paragraph after the table. It ends with the last section's last paragraph.
            while (index <= sonParagraf)
            {
                // The table test comes first, so a paragraph that opens a table is handled as part
                // of the table, not on its own.
                if (IsStartOfTable(index))
                {
                    // sonParagraf + 1 as the limit lets any table end at or before the last
                    // paragraph. GetTableIndex then picks the outermost table starting here.
                    // NestedTable false marks its rows as header rows.
                    xmlTempNode = TabloEkle(GetTableIndex(index, sonParagraf + 1), false, out index);
                    for (int i = 0; i < xmlTempNode.ChildNodes.Count; i++)
                        xmlElementsNode.AppendChild(xmlTempNode.ChildNodes[i].Clone());

                    xmlTempNode = null;
                }
                else
                {
                    // An ordinary paragraph is looked up in the active piece table by the same
                    // index that walks the sections.
                    xmlTempNode = AddParagraph(myDocModel.ActivePieceTable.Paragraphs[index]);
                    for (int i = 0; i < xmlTempNode.ChildNodes.Count; i++)
                        xmlElementsNode.AppendChild(xmlTempNode.ChildNodes[i].Clone());
                    xmlTempNode = null;
                    index++;
                }
            }

            this.templateNode.AppendChild(xmlElementsNode);
        }

        /// <summary>
        /// Builds one table, recursing into any tables nested inside its cells, and returns it
        /// under a "dummy" wrapper; NextParagraphIndex receives the first paragraph after the
        /// table.
        /// </summary>
        private XmlNode TabloEkle(int TabloIndeksi, bool NestedTable, out ParagraphIndex NextParagraphIndex)
        {
            // The wrapper only carries the table out; callers copy its children and drop the
            // wrapper itself.
            XmlNode xmlDummyNode = this.xmlDoc.CreateElement("dummy");
            XmlNode tableElement = this.xmlDoc.CreateElement("table");
            tableElement.Attributes.Append(this.CreateAttribute("tableName", "Sabit"));
            tableElement.Attributes.Append(this.CreateAttribute("border", "borderNone"));
            XmlNode rowElement;
            XmlNode cellElement;
            // TabloIndeksi indexes the active piece table's table list, as returned by
            // GetTableIndex.
            Table curTable = myDocModel.ActivePieceTable.Tables[TabloIndeksi];

            // columnCount comes from the first row only. Each row also gets its own columnSpans,
            // so rows with a different number of cells still list their own widths.
            tableElement.Attributes.Append(this.CreateAttribute("columnCount", curTable.FirstRow.Cells.Count.ToString()));
            tableElement.Attributes.Append(this.CreateAttribute("columnSpans", this.CreateColSpans(curTable.FirstRow)));

            for (int nRowNum = 0; nRowNum < curTable.Rows.Count; nRowNum++)
            {
                rowElement = this.xmlDoc.CreateElement("row");
                // A top-level table gets headerRow and names such as "header1"; a nested table
                // gets dataRow and "row1". Names are 1-based, so row 0 is named "header1" or
                // "row1".
                if (NestedTable)
                    rowElement.Attributes.Append(this.CreateAttribute("rowType", "dataRow"));
                else
                    rowElement.Attributes.Append(this.CreateAttribute("rowType", "headerRow"));

                if (NestedTable)
                    rowElement.Attributes.Append(this.CreateAttribute("rowName", "row" + (nRowNum + 1).ToString()));
                else
                    rowElement.Attributes.Append(this.CreateAttribute("rowName", "header" + (nRowNum + 1).ToString()));
                rowElement.Attributes.Append(this.CreateAttribute("columnSpans", this.CreateColSpans(curTable.Rows[nRowNum])));
                for (int nCellNum = 0; nCellNum < curTable.Rows[nRowNum].Cells.Count; nCellNum++)
                {
                    cellElement = this.xmlDoc.CreateElement("cell");
                    // Walks the cell's paragraphs from its start to its end inclusive; a nested
                    // table is consumed whole and the walk resumes after it.
                    ParagraphIndex nParaNum = curTable.Rows[nRowNum].Cells[nCellNum].StartParagraphIndex;
                    while (nParaNum <= curTable.Rows[nRowNum].Cells[nCellNum].EndParagraphIndex)
                    {
                        // Only a table that ends inside this cell is nested in it; this table and the
                        // tables around it end later, even where one starts at this same paragraph.
                        int icTabloIndeksi = GetTableIndex(nParaNum, curTable.Rows[nRowNum].Cells[nCellNum].EndParagraphIndex);
                        if (icTabloIndeksi != -1)
                        {
                            // The recursive call moves nParaNum past the nested table's last
                            // paragraph. That paragraph lies inside this cell, so the walk
                            // continues within the same cell.
                            XmlNode xmlTempNode = TabloEkle(icTabloIndeksi, true, out nParaNum);
                            for (int i = 0; i < xmlTempNode.ChildNodes.Count; i++)
                                cellElement.AppendChild(xmlTempNode.ChildNodes[i].Clone());
                            xmlTempNode = null;
                        }
                        else
                        {
                            // Paragraphs in a cell go through the same AddParagraph path as
                            // top-level ones, so their text lands in the same sbContent buffer in
                            // document order.
                            XmlNode xmlTempNode = AddParagraph(myDocModel.ActivePieceTable.Paragraphs[nParaNum]);
                            for (int i = 0; i < xmlTempNode.ChildNodes.Count; i++)
                                cellElement.AppendChild(xmlTempNode.ChildNodes[i].Clone());
                            xmlTempNode = null;
                            nParaNum++;
                        }
                    }
                    rowElement.AppendChild(cellElement);
                }
                tableElement.AppendChild(rowElement);
            }
            // This gives the caller the first paragraph after the table, whether the caller is the
            // top-level loop or an enclosing cell.
            NextParagraphIndex = curTable.EndParagraphIndex + 1;
            xmlDummyNode.AppendChild(tableElement);
            return xmlDummyNode;
        }

        /// <summary>
        /// Scales preferred widths so the spans add up to about 100 per cell. Example: three cells
        /// of widths 1000, 2000 and 1000 give nSplit 300 and total 4000, so the result is
        /// "75,150,75". Integer division truncates, so the sum can fall short.
        /// </summary>
        private string CreateColSpans(TableRow myRow)
        {
            int nSplit = myRow.Cells.Count * 100;
            int nTotal = 0;
            string colSpans = "";

            for (int z = 0; z < myRow.Cells.Count; z++)
            {
                // The widths are summed as raw values; only their ratios matter after scaling.
                nTotal += myRow.Cells[z].PreferredWidth.Value;
            }
            for (int i = 0; i < myRow.Cells.Count; i++)
            {
                // When every width is zero, each cell gets 100. A row with no cells returns an
                // empty string. The comma is added before every item but the first.
                colSpans += (string.IsNullOrEmpty(colSpans) ? "" : ",") + (nTotal == 0 ? 100 : myRow.Cells[i].PreferredWidth.Value * nSplit / nTotal).ToString();
            }
            return colSpans;
        }

        /// <summary>
        /// Returns the index of the table which starts at myParagraphIndex in myActivePieceTable.Tables
        /// and ends before Sinir; value -1 is returned if no such table starts at myParagraphIndex
        /// </summary>
        /// <param name="myParagraphIndex"></param>
        /// <param name="Sinir">The first paragraph the table may not reach.</param>
        /// <returns>The table index or -1.</returns>
        int GetTableIndex(ParagraphIndex myParagraphIndex, ParagraphIndex Sinir)
        {
            // A nested table can start at the same paragraph as the table around it; of the tables
            // starting here the outermost, the one ending last, is returned; -1 means none starts
            // there.
            int returnValue = -1;
            // Every call scans the whole table list, so the cost grows with the number of tables.
            for (int i = 0; i < myDocModel.ActivePieceTable.Tables.Count; i++)
            {
                // Example: an outer table covers paragraphs 10–20 and an inner one covers 10–14.
                // At top level the limit is past the end, so the outer table (ending at 20) wins.
                // Inside a first cell ending at 15, the outer table fails 20 < 15, and the inner
                // table is returned.
                if (myDocModel.ActivePieceTable.Tables[i].StartParagraphIndex == myParagraphIndex && myDocModel.ActivePieceTable.Tables[i].EndParagraphIndex < Sinir
                    && (returnValue == -1 || myDocModel.ActivePieceTable.Tables[i].EndParagraphIndex > myDocModel.ActivePieceTable.Tables[returnValue].EndParagraphIndex))
                {
                    returnValue = i;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// This check uses the same start test as GetTableIndex, so a true result here means
        /// GetTableIndex returns a valid index when Sinir lies past the last paragraph.
        /// </summary>
        bool IsStartOfTable(ParagraphIndex myParagraphIndex)
        {
            // Only the start paragraph is checked, with no limit on where the table ends.
            for (int i = 0; i < myDocModel.ActivePieceTable.Tables.Count; i++)
            {
                if (myDocModel.ActivePieceTable.Tables[i].StartParagraphIndex == myParagraphIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// - Creates the paragraph elements for a paragraph, e.g. <paragraph resolver="Sabitler" Alignment="1">
        /// </summary>
        /// <param name="CurrentParagraph">
        /// The current paragraph.
        /// </param>
        private XmlNode AddParagraph(Paragraph CurrentParagraph)
        {
            XmlNode xmlContentNode = null;
            XmlNode xmlParagraphElement = null;
            XmlNode xmlPageBreakParagraphElement = this.xmlDoc.CreateElement("Dummy");

            string textValue = String.Empty;
            bool IsParagrafBasi = false;
            // IsParagrafBasi is set only for the first paragraph of a table cell. That paragraph's
            // first run then gets a leading space.
            if (CurrentParagraph.IsInCell())
            {
                if (CurrentParagraph.Index == CurrentParagraph.GetCell().StartParagraphIndex)
                    IsParagrafBasi = true;
            }

            // Run indexes are inclusive on both ends, so the paragraph's closing ParagraphRun is
            // handled in this loop.
            for (RunIndex runI = CurrentParagraph.FirstRunIndex; runI <= CurrentParagraph.LastRunIndex; runI++)
            {
                TextRunBase currentTextRun = CurrentParagraph.PieceTable.Runs[runI];
                textValue = "";
                if (currentTextRun is FieldCodeStartRun)
                {
                    if (xmlParagraphElement == null)
                        xmlParagraphElement = CreateParagraphElement(currentTextRun.Paragraph);
                    // A content element without a run always gets length "1", which covers the
                    // single brace; the length argument is not used in this case.
                    xmlContentNode = CreateContentElement(null, indexCounter, 0);
                    xmlParagraphElement.AppendChild(xmlContentNode);
                    textValue = "{";
                    if (IsParagrafBasi && runI == CurrentParagraph.FirstRunIndex)
                    {
                        // The space makes this text two characters long, and the content element
                        // covers both.
                        textValue = " " + textValue;
                        xmlContentNode.Attributes["length"].Value = textValue.Length.ToString();
                    }
                    sbContent.Append(textValue);
                    indexCounter += textValue.Length;
                }
                else if (currentTextRun is FieldCodeEndRun)
                {
                    if (xmlParagraphElement == null)
                        xmlParagraphElement = CreateParagraphElement(currentTextRun.Paragraph);
                    xmlContentNode = CreateContentElement(null, indexCounter, 0);
                    xmlParagraphElement.AppendChild(xmlContentNode);
                    // The closing brace takes one character and its own one-character content
                    // element, as the opening brace does.
                    textValue = "}";
                    sbContent.Append(textValue);
                    indexCounter += textValue.Length;
                }
                else if (currentTextRun is DevExpress.XtraRichEdit.Model.FieldResultEndRun)
                {
                }
                else if (currentTextRun is TextRun)
                {
                    TextRun crTextRun = currentTextRun as TextRun;
                    // Plain text is fetched by run index from the active piece table.
                    textValue = myDocModel.ActivePieceTable.GetRunPlainText(crTextRun.GetRunIndex());
                    // A leading form feed marks a page break. It is stripped, so "\fAbc" continues
                    // as "Abc", and a lone "\f" becomes empty.
                    if (textValue.StartsWith("\f"))
                    //sayfa başı;
                    {
                        if (textValue.Length > 1)
                            textValue = textValue.Substring(1);
                        else
                            textValue = "";
                        // The text begins with a page break and nothing is open, so an empty
                        // paragraph holding one "\n" is emitted before the page-break element.
                        if (xmlParagraphElement == null && sbContent.Length == 0)
                        {
                            xmlParagraphElement = CreateParagraphElement(null);
                            xmlContentNode = CreateContentElement(null, indexCounter, 0);
                            xmlParagraphElement.AppendChild(xmlContentNode);
                            sbContent.Append("\n");
                            indexCounter++;
                            xmlPageBreakParagraphElement.AppendChild(xmlParagraphElement);
                            xmlParagraphElement = null;
                        }
                        else if (xmlParagraphElement != null && xmlContentNode != null)
                        {
                            xmlContentNode.Attributes["length"].Value = (Convert.ToInt32(xmlContentNode.Attributes["length"].Value) + 1).ToString();

                            sbContent.Append("\n");
                            indexCounter++;
                            xmlPageBreakParagraphElement.AppendChild(xmlParagraphElement);
                            xmlParagraphElement = null;
                        }
                        // The page-break element wraps its own empty paragraph. That paragraph's
                        // "\n" is covered by a length-1 content element, and no paragraph is left
                        // open afterwards.
                        XmlNode xmlPageBreakElem = this.xmlDoc.CreateElement("page-break");
                        xmlParagraphElement = CreateParagraphElement(null);
                        xmlContentNode = CreateContentElement(null, indexCounter, 0);
                        xmlParagraphElement.AppendChild(xmlContentNode);
                        sbContent.Append("\n");
                        indexCounter++;
                        xmlPageBreakElem.AppendChild(xmlParagraphElement);
                        xmlPageBreakParagraphElement.AppendChild(xmlPageBreakElem);
                        xmlParagraphElement = null;
                    }
                    // This uses the same first-run test as the brace case, so the space goes only
                    // before the cell's first run, whatever type that run is.
                    if (IsParagrafBasi && runI == CurrentParagraph.FirstRunIndex)
                    {
                        textValue = " " + textValue;
                    }
                    // Empty text adds no content element and leaves the offsets unchanged.
                    if (!string.IsNullOrEmpty(textValue))
                    {
                        if (xmlParagraphElement == null)
                            xmlParagraphElement = CreateParagraphElement(crTextRun.Paragraph);
                        // The offset is taken before appending. For example, with indexCounter at
                        // 10, "Hello" gets startOffset 10 and length 5, and the counter moves to
                        // 15.
                        xmlContentNode = CreateContentElement(crTextRun, indexCounter, textValue.Length);
                        xmlParagraphElement.AppendChild(xmlContentNode);
                        sbContent.Append(textValue);
                        indexCounter += textValue.Length;
                    }
                }
                else if (currentTextRun is ParagraphRun)
                {
                    // The paragraph mark ends the current paragraph with "\n". With nothing open,
                    // it becomes an empty paragraph in the default style with one length-1 content
                    // element; otherwise the last content element grows by one to cover it.
                    if (xmlParagraphElement == null)
                    {
                        xmlParagraphElement = CreateParagraphElement(null);
                        xmlContentNode = CreateContentElement(null, indexCounter, 0);
                        xmlParagraphElement.AppendChild(xmlContentNode);
                    }
                    else if (xmlContentNode != null)
                    {
                        xmlContentNode.Attributes["length"].Value = (Convert.ToInt32(xmlContentNode.Attributes["length"].Value) + 1).ToString();
                    }
                    xmlPageBreakParagraphElement.AppendChild(xmlParagraphElement);
                    sbContent.Append("\n");
                    indexCounter++;
                    xmlParagraphElement = null;
                }
                else
                {
                    // Any other run type shows a message box naming the type and adds nothing, so
                    // the offsets stay in step.
                    System.Windows.Forms.MessageBox.Show("Bilinmeyen run tipi : " + currentTextRun.GetType().ToString());
                }
            }
            // Returning a wrapper lets a single paragraph produce several sibling elements, such
            // as a closed paragraph, a page break and the rest of the text.
            return xmlPageBreakParagraphElement;
        }

        /// <summary>
        /// Builds elements from every run of the active piece table in one flat pass. It has no
        /// table handling and no leading space for cells, and it adds finished paragraphs straight
        /// to its own elements node.
        /// </summary>
        private void CreateElements()
        {
            // This local counter starts at zero and shadows the indexCounter field, so the field
            // is not touched here.
            int indexCounter = 0;
            string textValue;
            XmlNode xmlContentNode = null;
            XmlNode xmlParagraphElement = null;

            XmlNode xmlPageBreakElement = null;
            XmlNode xmlElementsNode = this.xmlDoc.CreateElement("elements");
            // Runs are taken in document order across the whole piece table, so text inside table
            // cells comes out as plain paragraphs.
            foreach (TextRunBase currentTextRun in myDocModel.ActivePieceTable.Runs)
            {
                if (currentTextRun is FieldCodeStartRun)
                {
                    if (xmlParagraphElement == null)
                        xmlParagraphElement = CreateParagraphElement(currentTextRun.Paragraph);
                    xmlContentNode = CreateContentElement(null, indexCounter, 0);
                    xmlParagraphElement.AppendChild(xmlContentNode);
                    sbContent.Append("{");
                    indexCounter++;
                }
                else if (currentTextRun is FieldCodeEndRun)
                {
                    if (xmlParagraphElement == null)
                        xmlParagraphElement = CreateParagraphElement(currentTextRun.Paragraph);
                    xmlContentNode = CreateContentElement(null, indexCounter, 0);
                    xmlParagraphElement.AppendChild(xmlContentNode);
                    sbContent.Append("}");
                    indexCounter++;

                }
                else if (currentTextRun is DevExpress.XtraRichEdit.Model.FieldResultEndRun)
                {
                }
                else if (currentTextRun is TextRun)
                {
                    TextRun crTextRun = currentTextRun as TextRun;
                    textValue = myDocModel.ActivePieceTable.GetRunPlainText(crTextRun.GetRunIndex());
                    if (textValue.StartsWith("\f"))
                        //sayfa başı;
                    {
                        if (textValue.Length > 1)
                            textValue = textValue.Substring(1);
                        else
                            textValue = "";
                        // Page breaks are handled as in AddParagraph, except that finished
                        // paragraphs and page-break elements go directly under xmlElementsNode.
                        if (xmlParagraphElement == null && sbContent.Length == 0)
                        {
                            xmlParagraphElement = CreateParagraphElement(null);
                            xmlContentNode = CreateContentElement(null, indexCounter, 0);
                            xmlParagraphElement.AppendChild(xmlContentNode);
                            sbContent.Append("\n");
                            indexCounter++;
                            xmlElementsNode.AppendChild(xmlParagraphElement);
                            xmlParagraphElement = null;
                        }
                        else if (xmlParagraphElement != null && xmlContentNode != null)
                        {
                            xmlContentNode.Attributes["length"].Value = (Convert.ToInt32(xmlContentNode.Attributes["length"].Value) + 1).ToString();

                            sbContent.Append("\n");
                            indexCounter++;
                            xmlElementsNode.AppendChild(xmlParagraphElement);
                            xmlParagraphElement = null;
                        }
                        xmlPageBreakElement = this.xmlDoc.CreateElement("page-break");
                        xmlParagraphElement = CreateParagraphElement(null);
                        xmlContentNode = CreateContentElement(null, indexCounter, 0);
                        xmlParagraphElement.AppendChild(xmlContentNode);
                        sbContent.Append("\n");
                        indexCounter++;
                        xmlPageBreakElement.AppendChild(xmlParagraphElement);
                        xmlElementsNode.AppendChild(xmlPageBreakElement);
                        xmlParagraphElement = null;
                    }
                    if (!string.IsNullOrEmpty(textValue))
                    {
                        if (xmlParagraphElement == null)
                            xmlParagraphElement = CreateParagraphElement(crTextRun.Paragraph);
                        xmlContentNode = CreateContentElement(crTextRun, indexCounter, textValue.Length);
                        xmlParagraphElement.AppendChild(xmlContentNode);
                        sbContent.Append(textValue);
                        indexCounter += textValue.Length;
                    }
                }
                else if (currentTextRun is ParagraphRun)
                {
                    // The paragraph mark closes the paragraph the same way as in AddParagraph:
                    // either a new empty paragraph or one extra character on the last content
                    // element.
                    if (xmlParagraphElement == null)
                    {
                        xmlParagraphElement = CreateParagraphElement(null);
                        xmlContentNode = CreateContentElement(null, indexCounter, 0);
                        xmlParagraphElement.AppendChild(xmlContentNode);
                    }
                    else if (xmlContentNode != null)
                    {
                        xmlContentNode.Attributes["length"].Value = (Convert.ToInt32(xmlContentNode.Attributes["length"].Value) + 1).ToString();
                    }
                    xmlElementsNode.AppendChild(xmlParagraphElement);
                    sbContent.Append("\n");
                    indexCounter++;
                    xmlParagraphElement = null;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Bilinmeyen run tipi : " + currentTextRun.GetType().ToString());
                }
            }
            this.templateNode.AppendChild(xmlElementsNode);
        }

        /// <summary>
        /// - Add Content to the parent element. 
        /// </summary>
        private XmlNode CreateContentElement(TextRun currentTextRun, int StartOffset, int IcerikUzunlugu)
        {
            XmlNode xmlNode = this.xmlDoc.CreateElement("content");
            if (currentTextRun == null)
            {
                xmlNode.Attributes.Append(this.CreateAttribute("startOffset", StartOffset.ToString()));
                // This fixed length of "1" is what callers rely on for braces and newlines, and
                // what they raise when they add characters.
                xmlNode.Attributes.Append(this.CreateAttribute("length", "1"));
                return xmlNode;
            }

            xmlNode.Attributes.Append(this.CreateAttribute("startOffset", StartOffset.ToString()));
            xmlNode.Attributes.Append(this.CreateAttribute("length", IcerikUzunlugu.ToString()));
            // Font family and size differences are written with the run's own values; size uses
            // default ToString formatting.
            if (currentTextRun.FontName != currentTextRun.Paragraph.ParagraphStyle.CharacterProperties.FontName)
            {
                xmlNode.Attributes.Append(this.CreateAttribute("family", currentTextRun.FontName));
            }
            if (currentTextRun.FontSize != currentTextRun.Paragraph.ParagraphStyle.CharacterProperties.FontSize)
            {
                xmlNode.Attributes.Append(this.CreateAttribute("size", currentTextRun.FontSize.ToString()));
            }
            if (currentTextRun.FontItalic != currentTextRun.Paragraph.ParagraphStyle.CharacterProperties.FontItalic)
            {
                if (currentTextRun.FontItalic == true)
                    xmlNode.Attributes.Append(this.CreateAttribute("italic", "true"));
                else
                    xmlNode.Attributes.Append(this.CreateAttribute("italic", "false"));
            }
            if (currentTextRun.FontBold != currentTextRun.Paragraph.ParagraphStyle.CharacterProperties.FontBold)
            {
                if (currentTextRun.FontBold == true)
                    xmlNode.Attributes.Append(this.CreateAttribute("bold", "true"));
                else
                    xmlNode.Attributes.Append(this.CreateAttribute("bold", "false"));
            }
            // As in CreateStyles, underline is reduced to true or false: any type other than None
            // counts as underlined.
            if (currentTextRun.FontUnderlineType != currentTextRun.Paragraph.ParagraphStyle.CharacterProperties.FontUnderlineType)
            {
                if (currentTextRun.FontUnderlineType != UnderlineType.None)
                    xmlNode.Attributes.Append(this.CreateAttribute("underline", "true"));
                else
                    xmlNode.Attributes.Append(this.CreateAttribute("underline", "false"));
            }
            return xmlNode;
        }

        /// <summary>
        /// The create paragraph element.
        /// </summary>
        /// <param name="currentParagraph">
        /// The current paragraph.
        /// </param>
        /// <returns>
        /// The System.Xml.XmlNode.
        /// </returns>
        private XmlNode CreateParagraphElement(Paragraph currentParagraph)
        {

            XmlNode xmlNode = this.xmlDoc.CreateElement("paragraph");

            if (currentParagraph == null || currentParagraph.IsEmpty)
            {
                xmlNode.Attributes.Append(this.CreateAttribute("resolver", this.myDocModel.ParagraphStyles.DefaultItem.StyleName));
                return xmlNode;
            }

            xmlNode.Attributes.Append(this.CreateAttribute("resolver", currentParagraph.ParagraphStyle.StyleName));
            // Center is written as "1", Right as "2" and Justify as "3". Left, and any alignment
            // not listed, adds no attribute.
            switch (currentParagraph.Alignment)
            {
                case ParagraphAlignment.Center:
                    xmlNode.Attributes.Append(this.CreateAttribute("Alignment", "1"));
                    break;
                case ParagraphAlignment.Justify:
                    xmlNode.Attributes.Append(this.CreateAttribute("Alignment", "3"));
                    break;
                case ParagraphAlignment.Right:
                    xmlNode.Attributes.Append(this.CreateAttribute("Alignment", "2"));
                    break;
                case ParagraphAlignment.Left:
                    //nothing to do because left align is default
                    break;
            }
            // Only positive first-line indents are written, so zero and negative indents add
            // nothing. For example, 720 twips becomes FirstLineIndent="36.00".
            if (currentParagraph.FirstLineIndent > 0)
            {
                xmlNode.Attributes.Append(this.CreateAttribute("FirstLineIndent", TwipsToPoints(currentParagraph.FirstLineIndent).ToString(culture)));
            }

            return xmlNode;
        }

        /// <summary>
        /// The decimal arithmetic avoids binary rounding. For example, 1134 twips times 0.05 gives
        /// exactly 56.70, and rounding to three places leaves that value as it is.
        /// </summary>
        private decimal TwipsToPoints(int twips)
        {
            //1 twips = 1/20 points
            return decimal.Round(twips * 0.05M, 3);

        }

        private void SaveXMLAsZipFile()
        {
            string UdfFilePath = "udf.zip";
            string ContentFilePath = "content.xml";
            // The XML is first saved to a fixed folder under the user's temp path and then zipped
            // from there.
            string _scratchdir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ObiEditor");
            string tempFilePath = System.IO.Path.Combine(_scratchdir, UdfFilePath);
            string tempcontentpath = System.IO.Path.Combine(_scratchdir, ContentFilePath);
            if (!System.IO.Directory.Exists(_scratchdir))
                System.IO.Directory.CreateDirectory(_scratchdir);
            // Any earlier content.xml is removed before the new document is saved over the same
            // path.
            if (System.IO.File.Exists(tempcontentpath))
                System.IO.File.Delete(tempcontentpath);
            // The file is saved with the declaration added in InitXmlDoc, which names UTF-8. The
            // temp file is left in place after the zip is written.
            xmlDoc.Save(tempcontentpath);
            if (System.IO.File.Exists(tempFilePath))
                System.IO.File.Delete(tempFilePath);
            // Ionic.Zip entry names are encoded as UTF-8. The archive is written to outputStream
            // by Save rather than at tempFilePath.
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(tempFilePath, System.Text.Encoding.UTF8))
            {
                // An empty directory name puts content.xml at the root of the archive.
                zip.AddFile(tempcontentpath, "");
                zip.Save(this.outputStream);
            }
        }
    }
}
