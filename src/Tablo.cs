using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// Font, alignment and wrapping of a caption, a column header or a column's cells. Alignment
    /// types are read by TableBuilder: horizontal 0 left, 1 center, 2 right, 3 justify; vertical 0
    /// top, 1 center, 2 bottom.
    /// </summary>
    [ComVisible(true)]
    [Guid("6F1D2C83-5B7E-4E0A-9C41-2A7D3E58B911")]
    [ProgId("DRAREVEL.RTFDilekce.KarakterOzellikleri")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KarakterOzellikleri : IKarakterOzellikleri
    {
        public KarakterOzellikleri()
        {
            Init("Times New Roman", 10, false, false, 0, 0, true);
        }

        public void Init(string FontAdi, float FontBuyuklugu, bool FontBold, bool FontUnderline, int YatayHizalamaTipi, int DuseyHizalamaTipi, bool KelimeBol)
        {
            this.FontAdi = FontAdi;
            this.FontBuyuklugu = FontBuyuklugu;
            this.FontBold = FontBold;
            this.FontUnderline = FontUnderline;
            this.YatayHizalamaTipi = YatayHizalamaTipi;
            this.DuseyHizalamaTipi = DuseyHizalamaTipi;
            this.KelimeBol = KelimeBol;
        }

        public string FontAdi { get; set; }

        public float FontBuyuklugu { get; set; }

        public bool FontBold { get; set; }

        public bool FontUnderline { get; set; }

        public int YatayHizalamaTipi { get; set; }

        public int DuseyHizalamaTipi { get; set; }

        public bool KelimeBol { get; set; }
    }

    /// <summary>
    /// One column of a Tablo: its header text, its width in millimetres, and the look of its header
    /// and of its cells.
    /// </summary>
    [ComVisible(true)]
    [Guid("C3A8F0B2-7D14-4C6E-8E2B-95F1A6D40C27")]
    [ProgId("DRAREVEL.RTFDilekce.TabloSutunu")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TabloSutunu : ITabloSutunu
    {
        public TabloSutunu()
        {
            Baslik = "";
            BaslikGorunumu = new KarakterOzellikleri();
            IcerikGorunumu = new KarakterOzellikleri();
        }

        public string Baslik { get; set; }

        public float Genislik { get; set; }

        public IKarakterOzellikleri BaslikGorunumu { get; set; }

        public IKarakterOzellikleri IcerikGorunumu { get; set; }
    }

    /// <summary>
    /// A table definition that a host fills and hands to ITableBuilder.AddNewTable. Border types
    /// are CerceveTipleri values as int, and widths and padding are in millimetres.
    /// </summary>
    [ComVisible(true)]
    [Guid("9B52E7A4-1F3C-4D86-B0E9-3C7A2F61D485")]
    [ProgId("DRAREVEL.RTFDilekce.Tablo")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Tablo : ITablo
    {
        private int _SatirSayisi;
        private List<ITabloSutunu> _Sutunlar = new List<ITabloSutunu>();

        public Tablo()
        {
            Baslik = "";
            BaslikGorunumu = new KarakterOzellikleri();
            SutunBasliklariniYaz = true;
            TabloVerisi = new List<string[]>();
            TabloBaslikSatiriCerceveTipi = (int)(CerceveTipleri.Sol | CerceveTipleri.Ust | CerceveTipleri.Sag | CerceveTipleri.Alt);
            SutunBasliklariCerceveTipi = TabloBaslikSatiriCerceveTipi;
            IcerikCerceveTipi = TabloBaslikSatiriCerceveTipi;
            SonSatirCerceveTipi = TabloBaslikSatiriCerceveTipi;
        }

        /// <summary>
        /// The columns in the order they were added; TableBuilder reads them through this class.
        /// </summary>
        public List<ITabloSutunu> Sutunlar
        {
            get { return _Sutunlar; }
        }

        public ITabloSutunu AddSutun(string Baslik, float Genislik)
        {
            TabloSutunu _Sutun = new TabloSutunu();
            _Sutun.Baslik = Baslik;
            _Sutun.Genislik = Genislik;
            _Sutunlar.Add(_Sutun);
            return _Sutun;
        }

        /// <summary>
        /// Starts the data with empty cells, SatirSayisi rows of SutunSayisi values each.
        /// </summary>
        public void InitTabloVerisi(int SatirSayisi, int SutunSayisi)
        {
            _SatirSayisi = SatirSayisi;
            this.SutunSayisi = SutunSayisi;
            TabloVerisi = new List<string[]>();
            for (int _Satir = 0; _Satir < SatirSayisi; _Satir++)
            {
                string[] _Degerler = new string[SutunSayisi];
                for (int _Sutun = 0; _Sutun < SutunSayisi; _Sutun++)
                {
                    _Degerler[_Sutun] = "";
                }
                TabloVerisi.Add(_Degerler);
            }
        }

        public void SetTabloHucreDegeri(int Satir, int Sutun, string Deger)
        {
            TabloVerisi[Satir][Sutun] = Deger;
        }

        public string Baslik { get; set; }

        public float Sol { get; set; }

        public float Padding { get; set; }

        public bool SonSatiriMergeEt { get; set; }

        public int SonSatirHizalamaTipi { get; set; }

        public IKarakterOzellikleri BaslikGorunumu { get; set; }

        public bool SutunBasliklariniYaz { get; set; }

        public List<string[]> TabloVerisi { get; set; }

        public int TabloBaslikSatiriCerceveTipi { get; set; }

        public int SutunBasliklariCerceveTipi { get; set; }

        public int IcerikCerceveTipi { get; set; }

        public int SonSatirCerceveTipi { get; set; }

        public int SutunSayisi { get; set; }

        public int SatirSayisi
        {
            get { return _SatirSayisi; }
        }
    }
}
