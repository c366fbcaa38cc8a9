// Stand-in for the Xceed DocX library (Xceed.Words.NET), which no registry serves here:
// a Word document written through NPOI XWPF; Save writes a real .docx (Office Open XML) file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.Model;
using NPOI.XWPF.UserModel;

namespace Xceed.Words.NET
{
    public class DocX : IDisposable
    {
        private readonly string fileName;

        internal XWPFDocument Xwpf { get; private set; }

        public PageLayout PageLayout { get; private set; }
        public Headers Headers { get; private set; }
        public Footers Footers { get; private set; }

        private DocX(string fileName, XWPFDocument xwpf)
        {
            this.fileName = fileName;
            Xwpf = xwpf;
            PageLayout = new PageLayout(this);
            Headers = new Headers();
            Footers = new Footers();
        }

        /// <summary>A new, empty A4 portrait document that Save writes to fileName.</summary>
        public static DocX Create(string fileName, DocumentTypes documentType = DocumentTypes.Document)
        {
            var doc = new DocX(fileName, new XWPFDocument());
            CT_SectPr sectPr = doc.SectPr;
            sectPr.pgSz = new CT_PageSz { w = 11906, h = 16838, wSpecified = true, hSpecified = true };
            sectPr.pgMar = new CT_PageMar { top = 1440, bottom = 1440, left = 1440, right = 1440, header = 720, footer = 720 };
            return doc;
        }

        /// <summary>Opens an existing .docx; the file is read at once, so Save may overwrite it.</summary>
        public static DocX Load(string fileName)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            {
                return new DocX(fileName, new XWPFDocument(stream));
            }
        }

        internal CT_SectPr SectPr
        {
            get
            {
                CT_Body body = Xwpf.Document.body;
                return body.sectPr ?? (body.sectPr = new CT_SectPr());
            }
        }

        public float MarginLeft
        {
            set { Margins.left = (ulong)(value * Table.TwipsPerPoint); }
        }

        public float MarginRight
        {
            set { Margins.right = (ulong)(value * Table.TwipsPerPoint); }
        }

        public float MarginTop
        {
            set { Margins.top = (ulong)(value * Table.TwipsPerPoint); }
        }

        public float MarginBottom
        {
            set { Margins.bottom = (ulong)(value * Table.TwipsPerPoint); }
        }

        private CT_PageMar Margins
        {
            get { return SectPr.pgMar ?? (SectPr.pgMar = new CT_PageMar()); }
        }

        /// <summary>The first page gets its own header and footer (Footers.First).</summary>
        public bool DifferentFirstPage
        {
            set { SectPr.titlePg = value ? new CT_OnOff() : null; }
        }

        /// <summary>Appends an empty paragraph to the body.</summary>
        public Paragraph InsertParagraph()
        {
            return Paragraph.For(Xwpf.CreateParagraph());
        }

        /// <summary>Reads a picture file into the document; CreatePicture places it.</summary>
        public Image AddImage(string fileName)
        {
            return new Image(File.ReadAllBytes(fileName), fileName);
        }

        /// <summary>Adds the odd (default) and first-page headers, each holding one empty paragraph.</summary>
        public void AddHeaders()
        {
            var policy = Policy;
            Headers.Odd = new Header(WithParagraph(policy.GetDefaultHeader() ?? policy.CreateHeader(ST_HdrFtr.@default)));
            WithParagraph(policy.GetFirstPageHeader() ?? policy.CreateHeader(ST_HdrFtr.first));
        }

        /// <summary>Adds the odd (default) and first-page footers, each holding one empty paragraph.</summary>
        public void AddFooters()
        {
            var policy = Policy;
            Footers.Odd = new Footer(WithParagraph(policy.GetDefaultFooter() ?? policy.CreateFooter(ST_HdrFtr.@default)));
            Footers.First = new Footer(WithParagraph(policy.GetFirstPageFooter() ?? policy.CreateFooter(ST_HdrFtr.first)));
        }

        private static T WithParagraph<T>(T headerOrFooter) where T : XWPFHeaderFooter
        {
            if (headerOrFooter.Paragraphs.Count == 0) headerOrFooter.CreateParagraph();
            return headerOrFooter;
        }

        private XWPFHeaderFooterPolicy Policy
        {
            get { return Xwpf.GetHeaderFooterPolicy() ?? Xwpf.CreateHeaderFooterPolicy(); }
        }

        /// <summary>Ends the current section; what follows starts a new section on a new page.</summary>
        public void InsertSectionPageBreak()
        {
            CT_PPr pPr = Xwpf.CreateParagraph().GetCTP().AddNewPPr();
            CT_SectPr body = SectPr;
            pPr.sectPr = new CT_SectPr
            {
                pgSz = body.pgSz == null ? null : new CT_PageSz { w = body.pgSz.w, h = body.pgSz.h, wSpecified = true, hSpecified = true, orient = body.pgSz.orient, orientSpecified = body.pgSz.orientSpecified },
                pgMar = body.pgMar == null ? null : new CT_PageMar { top = body.pgMar.top, bottom = body.pgMar.bottom, left = body.pgMar.left, right = body.pgMar.right, header = body.pgMar.header, footer = body.pgMar.footer }
            };
        }

        /// <summary>
        /// Appends the body of another document (paragraphs and tables, with their pictures) to
        /// the end of this one, or puts it before this body when append is false.
        /// </summary>
        public void InsertDocument(DocX remote, bool append)
        {
            CT_Body source = remote.Xwpf.Document.body;
            CT_Body target = Xwpf.Document.body;
            int at = append ? target.Items.Count : 0;
            for (int i = 0; i < source.Items.Count; i++)
            {
                object item = source.Items[i];
                if (item is CT_P)
                    CopyPictures(new XWPFParagraph((CT_P)item, remote.Xwpf).Runs);
                else if (item is CT_Tbl)
                    foreach (XWPFTableRow row in new XWPFTable((CT_Tbl)item, remote.Xwpf).Rows)
                        foreach (XWPFTableCell cell in row.GetTableCells())
                            foreach (XWPFParagraph p in cell.Paragraphs)
                                CopyPictures(p.Runs);
                else
                    continue;
                target.Items.Insert(at, item);
                target.ItemsElementName.Insert(at, source.ItemsElementName[i]);
                at++;
            }
        }

        private void CopyPictures(IList<XWPFRun> runs)
        {
            foreach (XWPFRun run in runs)
            {
                foreach (XWPFPicture picture in run.GetEmbeddedPictures())
                {
                    XWPFPictureData data = picture.GetPictureData();
                    if (data == null) continue;
                    string from = "r:embed=\"" + picture.GetCTPicture().blipFill.blip.embed + "\"";
                    string to = "r:embed=\"" + Xwpf.AddPictureData(data.Data, data.GetPictureType()) + "\"";
                    foreach (var drawing in run.GetCTR().GetDrawingList())
                        foreach (var inline in drawing.inline)
                        {
                            List<string> xml = inline.graphic.graphicData.Any;
                            for (int i = 0; i < xml.Count; i++) xml[i] = xml[i].Replace(from, to);
                        }
                }
            }
        }

        /// <summary>Writes the document to the file it was created for or loaded from.</summary>
        public void Save()
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Xwpf.Write(stream);
            }
        }

        public void Dispose()
        {
        }

        /// <summary>Moves item, just added at the end of a body, header, footer or cell, to follow anchor.</summary>
        internal static void MoveAfter(object container, object anchor, object item)
        {
            IList items;
            IList names;
            if (container is XWPFDocument)
            {
                CT_Body body = ((XWPFDocument)container).Document.body;
                items = body.Items;
                names = body.ItemsElementName;
            }
            else if (container is XWPFHeaderFooter)
            {
                CT_HdrFtr hdrFtr = ((XWPFHeaderFooter)container)._getHdrFtr();
                items = hdrFtr.Items;
                names = hdrFtr.ItemsElementName;
            }
            else
            {
                CT_Tc tc = ((XWPFTableCell)container).GetCTTc();
                items = tc.Items;
                names = tc.ItemsElementName;
            }
            int from = IndexOf(items, item);
            int to = IndexOf(items, anchor) + 1;
            if (from < 0 || to <= 0 || from == to) return;
            object name = names[from];
            items.RemoveAt(from);
            names.RemoveAt(from);
            if (from < to) to--;
            items.Insert(to, item);
            names.Insert(to, name);
        }

        private static int IndexOf(IList items, object item)
        {
            for (int i = 0; i < items.Count; i++)
                if (ReferenceEquals(items[i], item)) return i;
            return -1;
        }
    }

    public class PageLayout
    {
        private readonly DocX document;

        internal PageLayout(DocX document)
        {
            this.document = document;
        }

        /// <summary>Portrait: the page is taller than wide.</summary>
        public Orientation Orientation
        {
            set
            {
                CT_PageSz size = document.SectPr.pgSz;
                if (size.w > size.h)
                {
                    ulong w = size.w;
                    size.w = size.h;
                    size.h = w;
                }
                size.orient = ST_PageOrientation.portrait;
                size.orientSpecified = true;
            }
        }
    }
}
