/*
 * Builds one rich-text document holding a series of tables, using a DevExpress
 * RichEditDocumentServer kept for the life of the builder. AddNewTable takes a Tablo definition
 * and appends a one-row table with one column per entry in its column list. It then adds an
 * optional merged caption row (TabloyaBaslikEkle), an optional column-header row
 * (SutunBasliklariniEkle) and the data rows (AddRows). Borders for each kind of row come from an
 * integer frame code cast to CerceveTipleri. TableAddedBefore puts a paragraph between tables, and
 * GetTablesDocument trims the final paragraph and returns the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraRichEdit.API.Native;

namespace DRAREVEL.RTFDilekce
{
    #pragma warning disable 1591
    public partial class TableBuilder
    {
        /// <summary>
        /// Document that every AddNewTable call appends to. It is created in the constructor and
        /// returned as-is by GetTablesDocument.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditDocumentServer DocumentServer;
        /// <summary>
        /// False until the first table is built. After that, each new table is preceded by an extra
        /// paragraph.
        /// </summary>
        private bool TableAddedBefore;

        /// <summary>
        /// Column widths and cell texts come from the definition's Sutunlar list and TabloVerisi
        /// grid. The table is built at the end of the document inside one BeginUpdate/EndUpdate
        /// pair, so the document is refreshed once rather than after every cell change.
        /// </summary>
        void ITableBuilder.AddNewTable(ITablo NewTableDefiniton)
        {
            // Sutunlar is read only from the concrete Tablo class, so the definition must be a
            // Tablo. Any other ITablo implementation gives null here.
            Tablo TableDefiniton = NewTableDefiniton as Tablo;
            // Index of the row that receives the column headers. It is 0 normally and 1 once a
            // caption row has been inserted above it.
            int TableStartRow = 0;

            DocumentServer.Document.BeginUpdate();

            if(TableAddedBefore)
            {
                // From the second table on, a new paragraph is appended first, so a paragraph
                // separates the new table from the one before it.
                DocumentServer.Document.AppendParagraph();
            }

            // Starts with exactly one row. That row later becomes the header row, or the first
            // data row when headers are off.
            Table MyTable = DocumentServer.Document.Tables.Add(DocumentServer.Document.Range.End, 1, TableDefiniton.Sutunlar.Count);
            MyTable.BeginUpdate();

            // All four sides get the same padding. The definition's Padding value goes through
            // Helpers.MilliMetersToDocumentsF, the same conversion used for column widths.
            MyTable.BottomPadding = Helpers.MilliMetersToDocumentsF(NewTableDefiniton.Padding);
            MyTable.LeftPadding = Helpers.MilliMetersToDocumentsF(NewTableDefiniton.Padding);
            MyTable.TopPadding = Helpers.MilliMetersToDocumentsF(NewTableDefiniton.Padding);
            MyTable.RightPadding = Helpers.MilliMetersToDocumentsF(NewTableDefiniton.Padding);

            // A null or empty caption adds no caption row.
            if (!string.IsNullOrEmpty(NewTableDefiniton.Baslik))
            {
                // The caption is inserted above row 0, which pushes the original row down to index
                // 1. TableStartRow follows that shift.
                TabloyaBaslikEkle(MyTable, NewTableDefiniton.Baslik, NewTableDefiniton.BaslikGorunumu, NewTableDefiniton.TabloBaslikSatiriCerceveTipi);
                TableStartRow = 1;
            }

            if (NewTableDefiniton.SutunBasliklariniYaz)
            {
                // Headers are written into the row that Tables.Add created, wherever the caption
                // left it.
                SutunBasliklariniEkle(MyTable.Rows[TableStartRow], TableDefiniton.Sutunlar, NewTableDefiniton.SutunBasliklariCerceveTipi);
            }

            AddRows(MyTable, NewTableDefiniton);

            MyTable.EndUpdate();

            DocumentServer.Document.EndUpdate();


            if (!TableAddedBefore)
            {
                TableAddedBefore = true;
            }

        }

        /// <summary>
        /// Fills SatirSayisi rows from TabloVerisi, one string per column. Data row 0 is written
        /// first with full per-column formatting. Every later row is appended and gets its text and
        /// borders, and the last row may be merged into one cell. A cell text that starts with "_"
        /// has the underscore removed and always gets a single top line. For example, "_12,50"
        /// shows as "12,50" with a line above it.
        /// </summary>
        private void AddRows(Table DevXTable, ITablo NewTableDefiniton)
        {

            TableRow MyCurrentRow;
            CerceveTipleri HucreCerceveTipi;
            bool UstCizgiIsareti = false;
            string HucreIcerigi = "";

            // With no data rows, the table keeps only what AddNewTable already made: the caption
            // and header rows, or the single empty row from Tables.Add.
            if (NewTableDefiniton.SatirSayisi == 0) return;

            if (NewTableDefiniton.SutunBasliklariniYaz)
            {
                // The existing row already holds the headers, so data row 0 needs a new row.
                MyCurrentRow = DevXTable.Rows.Append();
            }
            else
            {
                // Without headers, the last row is the one Tables.Add created. Even after a
                // caption was inserted above it, it is still the last row, so data row 0 fills it.
                MyCurrentRow = DevXTable.Rows[DevXTable.Rows.Count - 1];
            }


            // The first data row is the only one where this method sets font, paragraph alignment,
            // vertical alignment, word wrap and fixed width from each column's IcerikGorunumu and
            // Genislik.
            foreach (TableCell c in MyCurrentRow.Cells)
            {
                UstCizgiIsareti = false;
                // TabloVerisi is indexed as [data row][column]. Each row needs at least as many
                // strings as there are columns.
                HucreIcerigi = NewTableDefiniton.TabloVerisi[0][c.Index];

                if (HucreIcerigi.StartsWith("_"))
                {
                    UstCizgiIsareti = true;
                    HucreIcerigi = HucreIcerigi.Substring(1);
                }

                ITabloSutunu SutunDefiniton = ((Tablo)NewTableDefiniton).Sutunlar[c.Index];
                // The text is inserted through the cell's sub-document. The range returned by the
                // insert is then used to apply the character formatting to exactly the new text.
                SubDocument HucreUpdateDoc = c.Range.BeginUpdateDocument();
                DocumentRange HucreDocumentRange = HucreUpdateDoc.InsertSingleLineText(c.Range.Start, HucreIcerigi);
                HucreDocumentRange.EndUpdateDocument(HucreUpdateDoc);

                CharacterProperties HucreKarakterOzellikleri = HucreUpdateDoc.BeginUpdateCharacters(HucreDocumentRange);
                HucreKarakterOzellikleri.FontSize = SutunDefiniton.IcerikGorunumu.FontBuyuklugu;
                HucreKarakterOzellikleri.FontName = SutunDefiniton.IcerikGorunumu.FontAdi;
                HucreKarakterOzellikleri.Bold = SutunDefiniton.IcerikGorunumu.FontBold;
                HucreKarakterOzellikleri.Underline = (SutunDefiniton.IcerikGorunumu.FontUnderline) ? UnderlineType.Single : UnderlineType.None;
                HucreUpdateDoc.EndUpdateCharacters(HucreKarakterOzellikleri);

                ParagraphProperties HucreParagrafOzellikleri = HucreUpdateDoc.BeginUpdateParagraphs(c.Range);
                // Paragraph alignment uses the whole cell range, not just the inserted text.
                HucreParagrafOzellikleri.Alignment = IntToParagraphAlignment(SutunDefiniton.IcerikGorunumu.YatayHizalamaTipi);
                HucreUpdateDoc.EndUpdateParagraphs(HucreParagrafOzellikleri);

                c.VerticalAlignment = IntToTableCellVerticalAlignment(SutunDefiniton.IcerikGorunumu.DuseyHizalamaTipi);
                c.WordWrap = SutunDefiniton.IcerikGorunumu.KelimeBol;


                c.PreferredWidthType = WidthType.Fixed;
                c.PreferredWidth = Helpers.MilliMetersToDocumentsF(SutunDefiniton.Genislik);
                
                // The content frame code covers data rows that are neither the last row nor a
                // merged row.
                HucreCerceveTipi = (CerceveTipleri)NewTableDefiniton.IcerikCerceveTipi;
                switch(HucreCerceveTipi)
                {
                    case CerceveTipleri.Hicbiri:
                        c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                        c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                        c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                        c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                        break;
                    case CerceveTipleri.SadeceDikeyler:
                        c.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                        // With verticals-only borders, a top line is drawn only when this row is
                        // row 0 of the table, meaning there is no caption and no header row above
                        // it. Otherwise the row above provides the edge.
                        if(c.Row.Index == 0)
                        {
                            c.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                        }
                        else
                        {
                            c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                        }
                        c.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                        c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                        break;
                    case CerceveTipleri.SadeceEnDistakiler:
                        // With outer-edges-only borders, the leftmost cell keeps its left line and
                        // the rightmost cell keeps its right line. Inner cells get neither, so no
                        // vertical lines appear inside the table.
                        if (c.Index == 0)
                        {
                            c.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                            c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                        }
                        else if (c.Index == MyCurrentRow.Cells.Count - 1)
                        {
                            c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                            c.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                        }
                        else
                        {
                            c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                            c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                        }
                        if(c.Row.Index == 0)
                        {
                            c.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                        }
                        else
                        {
                            c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                        }
                        c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                        break;
                    default:
                        // Any other value is read as side flags. A code that combines Sol and Alt,
                        // for example, gives a cell with only left and bottom single lines.
                        c.Borders.Left.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sol) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        c.Borders.Top.LineStyle = (HucreCerceveTipi & CerceveTipleri.Ust) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        c.Borders.Right.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sag) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        c.Borders.Bottom.LineStyle = (HucreCerceveTipi & CerceveTipleri.Alt) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        break;
                }

                // Applied after the switch, so the underscore marker overrides whatever top border
                // the frame type chose.
                if (UstCizgiIsareti)
                {
                    c.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                }

            }//foreach c tablecell

            // Data rows from 1 to SatirSayisi - 1 each append a new row. In this loop only the
            // text and borders are set, with no font, alignment or width calls.
            for (int satir = 1; satir < NewTableDefiniton.SatirSayisi; satir++)
            {


                MyCurrentRow = DevXTable.Rows.Append();

                // The final data row is handled on its own, so it can be merged or use the
                // last-row frame code SonSatirCerceveTipi.
                if (satir == NewTableDefiniton.SatirSayisi - 1)
                {
                    if (NewTableDefiniton.SonSatiriMergeEt)
                    {
                        // Merging turns the row into one cell spanning all columns. Only
                        // TabloVerisi[satir][0] is written into it, and the other strings of that
                        // row are not read.
                        DevXTable.MergeCells(MyCurrentRow.FirstCell, MyCurrentRow.LastCell);

                        MyCurrentRow.FirstCell.WordWrap = true;
                        MyCurrentRow.FirstCell.VerticalAlignment = TableCellVerticalAlignment.Center;

                        SubDocument HucreUpdateDoc = MyCurrentRow.Range.BeginUpdateDocument();
                        HucreUpdateDoc.InsertText(MyCurrentRow.FirstCell.Range.Start, NewTableDefiniton.TabloVerisi[satir][0]);
                        MyCurrentRow.Range.EndUpdateDocument(HucreUpdateDoc);

                        // This alignment uses SonSatirHizalamaTipi through IntToParagraphAlignment
                        // and covers the whole merged row.
                        ParagraphProperties HucreParagrafOzellikleri = this.DocumentServer.Document.BeginUpdateParagraphs(MyCurrentRow.Range);
                        HucreParagrafOzellikleri.Alignment = IntToParagraphAlignment(NewTableDefiniton.SonSatirHizalamaTipi);
                        this.DocumentServer.Document.EndUpdateParagraphs(HucreParagrafOzellikleri);

                        HucreCerceveTipi = (CerceveTipleri)NewTableDefiniton.SonSatirCerceveTipi;
                        switch (HucreCerceveTipi)
                        {
                            case CerceveTipleri.Hicbiri:
                                MyCurrentRow.FirstCell.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                MyCurrentRow.FirstCell.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                MyCurrentRow.FirstCell.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                MyCurrentRow.FirstCell.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                                break;
                            // For a merged last row, verticals-only and outer-edges-only both give
                            // a full box, because its single cell is also the table's outer edge.
                            case CerceveTipleri.SadeceDikeyler:
                                MyCurrentRow.FirstCell.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                                MyCurrentRow.FirstCell.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                                MyCurrentRow.FirstCell.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                                MyCurrentRow.FirstCell.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
                                break;
                            case CerceveTipleri.SadeceEnDistakiler:
                                MyCurrentRow.FirstCell.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                                MyCurrentRow.FirstCell.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                                MyCurrentRow.FirstCell.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                                MyCurrentRow.FirstCell.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
                                break;
                            default:
                                MyCurrentRow.FirstCell.Borders.Left.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sol) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                MyCurrentRow.FirstCell.Borders.Top.LineStyle = (HucreCerceveTipi & CerceveTipleri.Ust) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                MyCurrentRow.FirstCell.Borders.Right.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sag) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                MyCurrentRow.FirstCell.Borders.Bottom.LineStyle = (HucreCerceveTipi & CerceveTipleri.Alt) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                break;
                        }
                    }
                    else
                    {
                        foreach (TableCell c in MyCurrentRow.Cells)
                        {
                            UstCizgiIsareti = false;
                            HucreIcerigi = NewTableDefiniton.TabloVerisi[satir][c.Index];

                            if (HucreIcerigi.StartsWith("_"))
                            {
                                UstCizgiIsareti = true;
                                HucreIcerigi = HucreIcerigi.Substring(1);
                            }

                            ITabloSutunu SutunDefiniton = ((Tablo)NewTableDefiniton).Sutunlar[c.Index];
                            SubDocument HucreUpdateDoc = c.Range.BeginUpdateDocument();
                            DocumentRange HucreDocumentRange = HucreUpdateDoc.InsertText(c.Range.Start, HucreIcerigi);
                            HucreDocumentRange.EndUpdateDocument(HucreUpdateDoc);

                            // A last row that is not merged also takes its borders from
                            // SonSatirCerceveTipi, cell by cell.
                            HucreCerceveTipi = (CerceveTipleri)NewTableDefiniton.SonSatirCerceveTipi;
                            switch (HucreCerceveTipi)
                            {
                                case CerceveTipleri.Hicbiri:
                                    c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                    c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                    c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                    c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                                    break;
                                case CerceveTipleri.SadeceDikeyler:
                                    c.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                                    c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                    c.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                                    // Unlike middle rows, the last row gets a bottom line here,
                                    // which closes the table frame.
                                    c.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
                                    break;
                                case CerceveTipleri.SadeceEnDistakiler:
                                    if (c.Index == 0)
                                    {
                                        c.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                                        c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                    }
                                    else if (c.Index == MyCurrentRow.Cells.Count - 1)
                                    {
                                        c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                        c.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                                    }
                                    else
                                    {
                                        c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                        c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                    }
                                    c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                    // The last row draws the bottom outer edge, while left and
                                    // right still follow the cell position as in the other rows.
                                    c.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
                                    break;
                                default:
                                    c.Borders.Left.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sol) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                    c.Borders.Top.LineStyle = (HucreCerceveTipi & CerceveTipleri.Ust) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                    c.Borders.Right.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sag) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                    c.Borders.Bottom.LineStyle = (HucreCerceveTipi & CerceveTipleri.Alt) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                    break;
                            }

                            if (UstCizgiIsareti)
                            {
                                c.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                            }
                        }


                    }
                }
                else
                {
                    foreach (TableCell c in MyCurrentRow.Cells)
                    {
                        UstCizgiIsareti = false;
                        HucreIcerigi = NewTableDefiniton.TabloVerisi[satir][c.Index];

                        if (HucreIcerigi.StartsWith("_"))
                        {
                            UstCizgiIsareti = true;
                            HucreIcerigi = HucreIcerigi.Substring(1);
                        }

                        ITabloSutunu SutunDefiniton = ((Tablo)NewTableDefiniton).Sutunlar[c.Index];
                        SubDocument HucreUpdateDoc = c.Range.BeginUpdateDocument();
                        DocumentRange HucreDocumentRange = HucreUpdateDoc.InsertText(c.Range.Start, HucreIcerigi);
                        HucreDocumentRange.EndUpdateDocument(HucreUpdateDoc);

                        // Middle rows use the content frame code, and their named cases leave both
                        // top and bottom open. That way only the header and last rows draw
                        // horizontal lines.
                        HucreCerceveTipi = (CerceveTipleri)NewTableDefiniton.IcerikCerceveTipi;
                        switch (HucreCerceveTipi)
                        {
                            case CerceveTipleri.Hicbiri:
                                c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                                break;
                            case CerceveTipleri.SadeceDikeyler:
                                c.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                                c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                c.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                                c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                                break;
                            case CerceveTipleri.SadeceEnDistakiler:
                                if (c.Index == 0)
                                {
                                    c.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                                    c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                }
                                else if (c.Index == MyCurrentRow.Cells.Count - 1)
                                {
                                    c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                    c.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                                }
                                else
                                {
                                    c.Borders.Left.LineStyle = TableBorderLineStyle.None;
                                    c.Borders.Right.LineStyle = TableBorderLineStyle.None;
                                }
                                c.Borders.Top.LineStyle = TableBorderLineStyle.None;
                                c.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                                break;
                            default:
                                c.Borders.Left.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sol) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                c.Borders.Top.LineStyle = (HucreCerceveTipi & CerceveTipleri.Ust) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                c.Borders.Right.LineStyle = (HucreCerceveTipi & CerceveTipleri.Sag) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                c.Borders.Bottom.LineStyle = (HucreCerceveTipi & CerceveTipleri.Alt) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                                break;
                        }

                        if (UstCizgiIsareti)
                        {
                            c.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                        }
                    }
                }
            }//for satir
            
        }//AddRows

        /// <summary>
        /// Adds a caption row above everything else in the table and merges it into a single cell.
        /// The text, alignment and font come from TabloBaslikGorunumu, and the borders come from
        /// the CerceveTipi code.
        /// </summary>
        private void TabloyaBaslikEkle(Table MyTablo, string Caption, IKarakterOzellikleri TabloBaslikGorunumu, int CerceveTipi)
        {




            // The new row goes in at index 0, so every existing row's index goes up by one.
            TableRow dr = MyTablo.Rows.InsertBefore(0);

            // Merging before inserting text means the caption lands in the one merged cell, which
            // spans the full table width.
            MyTablo.MergeCells(dr.FirstCell, dr.LastCell);

            SubDocument sd = MyTablo.Range.BeginUpdateDocument();
            sd.InsertText(dr.FirstCell.Range.Start, Caption);
            MyTablo.Range.EndUpdateDocument(sd);

            dr.FirstCell.WordWrap = TabloBaslikGorunumu.KelimeBol;
            dr.FirstCell.VerticalAlignment = IntToTableCellVerticalAlignment(TabloBaslikGorunumu.DuseyHizalamaTipi);


            // The horizontal alignment is applied to the whole caption row range.
            ParagraphProperties HucreParagrafOzellikleri = this.DocumentServer.Document.BeginUpdateParagraphs(dr.Range);
            HucreParagrafOzellikleri.Alignment = IntToParagraphAlignment(TabloBaslikGorunumu.YatayHizalamaTipi);
            this.DocumentServer.Document.EndUpdateParagraphs(HucreParagrafOzellikleri);


            // Character formatting covers the full row range, so it applies to the caption text
            // inserted just above.
            sd = dr.Range.BeginUpdateDocument();
            CharacterProperties cp = sd.BeginUpdateCharacters(dr.Range);
            cp.Underline = (TabloBaslikGorunumu.FontUnderline) ? UnderlineType.Single : UnderlineType.None;
            cp.FontName = TabloBaslikGorunumu.FontAdi;
            cp.FontSize = TabloBaslikGorunumu.FontBuyuklugu;
            cp.Bold = TabloBaslikGorunumu.FontBold;
            sd.EndUpdateCharacters(cp);
            dr.Range.EndUpdateDocument(sd);

            CerceveTipleri MyWorkCerceveTipi = (CerceveTipleri)CerceveTipi;

            switch (MyWorkCerceveTipi)
            {
                case CerceveTipleri.Hicbiri:
                    dr.FirstCell.Borders.Left.LineStyle = TableBorderLineStyle.None;
                    dr.FirstCell.Borders.Top.LineStyle = TableBorderLineStyle.None;
                    dr.FirstCell.Borders.Right.LineStyle = TableBorderLineStyle.None;
                    dr.FirstCell.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                    break;
                // The caption is one merged cell, so verticals-only and outer-edges-only both draw
                // all four sides, like the named cases for a merged last row.
                case CerceveTipleri.SadeceDikeyler:
                    dr.FirstCell.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                    dr.FirstCell.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                    dr.FirstCell.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                    dr.FirstCell.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
                    break;
                case CerceveTipleri.SadeceEnDistakiler:
                    dr.FirstCell.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                    dr.FirstCell.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                    dr.FirstCell.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                    dr.FirstCell.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
                    break;
                default:
                    dr.FirstCell.Borders.Left.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Sol) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                    dr.FirstCell.Borders.Top.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Ust) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                    dr.FirstCell.Borders.Right.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Sag) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                    dr.FirstCell.Borders.Bottom.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Alt) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                    break;
            }

        }

        /// <summary>
        /// Fills each cell of HeaderRow with its column's Baslik. It applies that column's
        /// BaslikGorunumu formatting and fixed Genislik width, then sets borders from CerceveTipi.
        /// Sutunlar must have an entry for every cell index.
        /// </summary>
        private void SutunBasliklariniEkle(TableRow HeaderRow, List<ITabloSutunu> Sutunlar, int CerceveTipi)
        {
            ITabloSutunu MySutunDef;
            SubDocument sd;
            DocumentRange sdr;
            CharacterProperties cp;
            ParagraphProperties pp;
            CerceveTipleri MyWorkCerceveTipi;

            foreach (TableCell tc in HeaderRow.Cells)
            {
                MySutunDef = Sutunlar[tc.Index];
                // Color.Empty is set as the header cell background.
                tc.BackgroundColor = Color.Empty;
                sd = tc.Range.BeginUpdateDocument();
                // The inserted range is kept, so the bold, underline, font and size settings below
                // apply only to the header text.
                sdr = sd.InsertSingleLineText(tc.Range.Start, MySutunDef.Baslik);
                sdr.EndUpdateDocument(sd);
                cp = sd.BeginUpdateCharacters(sdr);
                cp.Bold = MySutunDef.BaslikGorunumu.FontBold;
                cp.Underline = (MySutunDef.BaslikGorunumu.FontUnderline) ? UnderlineType.Single : UnderlineType.None;
                cp.FontName = MySutunDef.BaslikGorunumu.FontAdi;
                cp.FontSize = MySutunDef.BaslikGorunumu.FontBuyuklugu;
                sd.EndUpdateCharacters(cp);
                pp = sd.BeginUpdateParagraphs(tc.Range);
                pp.Alignment = IntToParagraphAlignment(MySutunDef.BaslikGorunumu.YatayHizalamaTipi);
                sd.EndUpdateParagraphs(pp);
                tc.VerticalAlignment = IntToTableCellVerticalAlignment(MySutunDef.BaslikGorunumu.DuseyHizalamaTipi);
                tc.WordWrap = MySutunDef.BaslikGorunumu.KelimeBol;

                tc.PreferredWidthType = WidthType.Fixed;
                tc.PreferredWidth = Helpers.MilliMetersToDocumentsF(MySutunDef.Genislik);
                MyWorkCerceveTipi = (CerceveTipleri)CerceveTipi;
                switch (MyWorkCerceveTipi)
                {
                    case CerceveTipleri.Hicbiri:
                        tc.Borders.Left.LineStyle = TableBorderLineStyle.None;
                        tc.Borders.Top.LineStyle = TableBorderLineStyle.None;
                        tc.Borders.Right.LineStyle = TableBorderLineStyle.None;
                        tc.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                        break;
                    case CerceveTipleri.SadeceDikeyler:
                        tc.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                        // The header row has index 0 only when there is no caption. When a caption
                        // sits above it at index 0, the header row is at index 1 and draws no top
                        // line, because in both of these frame modes the caption's own bottom line
                        // is single.
                        if (tc.Row.Index == 0)
                        {
                            tc.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                        }
                        else
                        {
                            tc.Borders.Top.LineStyle = TableBorderLineStyle.None;
                        }
                        tc.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                        tc.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                        break;
                    case CerceveTipleri.SadeceEnDistakiler:
                        if (tc.Index == 0)
                        {
                            tc.Borders.Left.LineStyle = TableBorderLineStyle.Single;
                            tc.Borders.Right.LineStyle = TableBorderLineStyle.None;
                        }
                        else if (tc.Index == tc.Row.Cells.Count - 1)
                        {
                            tc.Borders.Left.LineStyle = TableBorderLineStyle.None;
                            tc.Borders.Right.LineStyle = TableBorderLineStyle.Single;
                        }
                        else
                        {
                            tc.Borders.Left.LineStyle = TableBorderLineStyle.None;
                            tc.Borders.Right.LineStyle = TableBorderLineStyle.None;
                        }
                        if (tc.Row.Index == 0)
                        {
                            tc.Borders.Top.LineStyle = TableBorderLineStyle.Single;
                        }
                        else
                        {
                            tc.Borders.Top.LineStyle = TableBorderLineStyle.None;
                        }
                        tc.Borders.Bottom.LineStyle = TableBorderLineStyle.None;
                        break;
                    default:
                        tc.Borders.Left.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Sol) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        tc.Borders.Top.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Ust) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        tc.Borders.Right.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Sag) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        tc.Borders.Bottom.LineStyle = (MyWorkCerceveTipi & CerceveTipleri.Alt) > 0 ? TableBorderLineStyle.Single : TableBorderLineStyle.None;
                        break;
                }
            }
        }

        /// <summary>
        /// Removes the document's last paragraph, the one that follows the final table, and returns
        /// the RichEditDocumentServer typed as object. Each call removes one more trailing
        /// paragraph.
        /// </summary>
        object ITableBuilder.GetTablesDocument()
        {
            DocumentServer.Document.Delete(DocumentServer.Document.Paragraphs[DocumentServer.Document.Paragraphs.Count - 1].Range);
            return DocumentServer;
        }

    /// <summary>
    /// Maps 0 to Top, 1 to Center and 2 to Bottom. Any other number, such as -1 or 5, falls back to
    /// Top.
    /// </summary>
    private TableCellVerticalAlignment IntToTableCellVerticalAlignment(int Deger)
    {
           switch (Deger)
            {
                case 0:
                    return TableCellVerticalAlignment.Top;
                case 1:
                    return TableCellVerticalAlignment.Center;
                case 2:
                    return TableCellVerticalAlignment.Bottom;
                default:
                    return TableCellVerticalAlignment.Top;
            }//switch
        }

        /// <summary>
        /// Maps 0 to Left, 1 to Center, 2 to Right and 3 to Justify. Any other value gives Left, so
        /// an unknown code of 4 is shown left-aligned.
        /// </summary>
        private ParagraphAlignment IntToParagraphAlignment(int Deger)
        {
            switch (Deger)
            {
                case 0:
                    return ParagraphAlignment.Left;
                case 1:
                    return ParagraphAlignment.Center;
                case 2:
                    return ParagraphAlignment.Right;
                case 3:
                    return ParagraphAlignment.Justify;
                default:
                    return ParagraphAlignment.Left;
            }//switch            
        }
    }
}
#pragma warning restore 1591
