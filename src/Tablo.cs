using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// Font, alignment and wrapping of a caption, a column header or a column's cells. Alignment
    /// types are read by TableBuilder: horizontal 0 left, 1 center, 2 right, 3 justify; vertical 0
    /// top, 1 center, 2 bottom. As in ReportBuilder, the members of this class, TabloSutunu and Tablo
    /// are explicit implementations, so even .NET callers must go through the interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("6F1D2C83-5B7E-4E0A-9C41-2A7D3E58B911")]
    [ProgId("DRAREVEL.RTFDilekce.KarakterOzellikleri")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KarakterOzellikleri : IKarakterOzellikleri
    {
        public KarakterOzellikleri()
        {
            ((IKarakterOzellikleri)this).Init("Times New Roman", 10, false, false, 0, 0, true);
        }

        void IKarakterOzellikleri.Init(string FontAdi, float FontBuyuklugu, bool FontBold, bool FontUnderline, int YatayHizalamaTipi, int DuseyHizalamaTipi, bool KelimeBol)
        {
            IKarakterOzellikleri _Ozellikler = this;
            _Ozellikler.FontAdi = FontAdi;
            _Ozellikler.FontBuyuklugu = FontBuyuklugu;
            _Ozellikler.FontBold = FontBold;
            _Ozellikler.FontUnderline = FontUnderline;
            _Ozellikler.YatayHizalamaTipi = YatayHizalamaTipi;
            _Ozellikler.DuseyHizalamaTipi = DuseyHizalamaTipi;
            _Ozellikler.KelimeBol = KelimeBol;
        }

        string IKarakterOzellikleri.FontAdi { get; set; }

        float IKarakterOzellikleri.FontBuyuklugu { get; set; }

        bool IKarakterOzellikleri.FontBold { get; set; }

        bool IKarakterOzellikleri.FontUnderline { get; set; }

        int IKarakterOzellikleri.YatayHizalamaTipi { get; set; }

        int IKarakterOzellikleri.DuseyHizalamaTipi { get; set; }

        bool IKarakterOzellikleri.KelimeBol { get; set; }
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
            ITabloSutunu _Sutun = this;
            _Sutun.Baslik = "";
            _Sutun.BaslikGorunumu = new KarakterOzellikleri();
            _Sutun.IcerikGorunumu = new KarakterOzellikleri();
        }

        string ITabloSutunu.Baslik { get; set; }

        float ITabloSutunu.Genislik { get; set; }

        IKarakterOzellikleri ITabloSutunu.BaslikGorunumu { get; set; }

        IKarakterOzellikleri ITabloSutunu.IcerikGorunumu { get; set; }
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
            ITablo _Tablo = this;
            _Tablo.Baslik = "";
            _Tablo.BaslikGorunumu = new KarakterOzellikleri();
            _Tablo.SutunBasliklariniYaz = true;
            _Tablo.TabloVerisi = new List<string[]>();
            _Tablo.TabloBaslikSatiriCerceveTipi = (int)(CerceveTipleri.Sol | CerceveTipleri.Ust | CerceveTipleri.Sag | CerceveTipleri.Alt);
            _Tablo.SutunBasliklariCerceveTipi = _Tablo.TabloBaslikSatiriCerceveTipi;
            _Tablo.IcerikCerceveTipi = _Tablo.TabloBaslikSatiriCerceveTipi;
            _Tablo.SonSatirCerceveTipi = _Tablo.TabloBaslikSatiriCerceveTipi;
        }

        /// <summary>
        /// The columns in the order they were added; TableBuilder reads them through this class.
        /// </summary>
        public List<ITabloSutunu> Sutunlar
        {
            get { return _Sutunlar; }
        }

        ITabloSutunu ITablo.AddSutun(string Baslik, float Genislik)
        {
            ITabloSutunu _Sutun = new TabloSutunu();
            _Sutun.Baslik = Baslik;
            _Sutun.Genislik = Genislik;
            _Sutunlar.Add(_Sutun);
            return _Sutun;
        }

        /// <summary>
        /// Starts the data with empty cells, SatirSayisi rows of SutunSayisi values each.
        /// </summary>
        void ITablo.InitTabloVerisi(int SatirSayisi, int SutunSayisi)
        {
            ITablo _Tablo = this;
            _SatirSayisi = SatirSayisi;
            _Tablo.SutunSayisi = SutunSayisi;
            _Tablo.TabloVerisi = new List<string[]>();
            for (int _Satir = 0; _Satir < SatirSayisi; _Satir++)
            {
                string[] _Degerler = new string[SutunSayisi];
                for (int _Sutun = 0; _Sutun < SutunSayisi; _Sutun++)
                {
                    _Degerler[_Sutun] = "";
                }
                _Tablo.TabloVerisi.Add(_Degerler);
            }
        }

        void ITablo.SetTabloHucreDegeri(int Satir, int Sutun, string Deger)
        {
            ((ITablo)this).TabloVerisi[Satir][Sutun] = Deger;
        }

        string ITablo.Baslik { get; set; }

        float ITablo.Sol { get; set; }

        float ITablo.Padding { get; set; }

        bool ITablo.SonSatiriMergeEt { get; set; }

        int ITablo.SonSatirHizalamaTipi { get; set; }

        IKarakterOzellikleri ITablo.BaslikGorunumu { get; set; }

        bool ITablo.SutunBasliklariniYaz { get; set; }

        List<string[]> ITablo.TabloVerisi { get; set; }

        int ITablo.TabloBaslikSatiriCerceveTipi { get; set; }

        int ITablo.SutunBasliklariCerceveTipi { get; set; }

        int ITablo.IcerikCerceveTipi { get; set; }

        int ITablo.SonSatirCerceveTipi { get; set; }

        int ITablo.SutunSayisi { get; set; }

        int ITablo.SatirSayisi
        {
            get { return _SatirSayisi; }
        }
    }
}
