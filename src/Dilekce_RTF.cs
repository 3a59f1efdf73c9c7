/*
 * Declares the contracts and option enums for building rich-text documents: a report builder with
 * document variables and report settings, a table builder fed with table definitions made of
 * columns and character formatting, a disposable database access abstraction, and border-flag and
 * mode enums. The interfaces carrying ComVisible, a fixed Guid and InterfaceIsDual can be called
 * by COM clients through both the vtable and IDispatch.
 */
namespace DRAREVEL.RTFDilekce
{
    using DevExpress.Utils;
    using DevExpress.XtraRichEdit;
    using DevExpress.XtraRichEdit.API.Native;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sol 1, Ust 2, Sag 4 and Alt 8 each own one bit, so they combine with |; for example, Sol |
    /// Ust | Sag | Alt is 15. The two Sadece values use bits 16 and 32, above those four. Hicbiri
    /// is 0, so HasFlag(Hicbiri) is true for every value; test for it by equality instead.
    /// </summary>
    [Flags]
    public enum CerceveTipleri
    {
        Alt = 8,
        Hicbiri = 0,
        SadeceDikeyler = 0x10,
        SadeceEnDistakiler = 0x20,
        Sag = 4,
        Sol = 1,
        Ust = 2
    }

    /// <summary>
    /// These are plain mode values from 1 to 5, not flags. default(EditorCalismaSekilleri) is 0,
    /// which matches no named member.
    /// </summary>
    public enum EditorCalismaSekilleri
    {
        FoyIcinKaydedilmisDokumaniOnizleme = 5,
        KullaniciYazismasiHazirlama = 2,
        NormalEditorOlarak = 4,
        OnIzleme = 1,
        ProgramaGomuluYazismaHazirlama = 3
    }

    /// <summary>
    /// Because it extends IDisposable, implementers should be disposed after use. The IDataReader
    /// returned by GetReader is disposable in its own right. CreateParameter lets callers build
    /// parameters without naming a provider type.
    /// </summary>
    public interface IDatabaseOperations : IDisposable
    {
        IDataParameter CreateParameter(string Name, object value);
        void Execute(string SQL, IDataParameter[] Parameters);
        object ExecuteScalar(string SQL, IDataParameter[] Parameters);
        IDataReader GetReader(string SQL, IDataParameter[] Parameters);
    }

    /// <summary>
    /// The fixed Guid identifies this interface to COM. Early-bound clients of a dual interface
    /// call members by vtable slot in declaration order, so changing the Guid or reordering,
    /// inserting or removing members breaks compiled clients.
    /// </summary>
    [Guid("830791A0-519E-43C7-94A9-DEEFCEB60148"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKarakterOzellikleri
    {
        void Init(string FontAdi, float FontBuyuklugu, bool FontBold, bool FontUnderline, int YatayHizalamaTipi, int DuseyHizalamaTipi, bool KelimeBol);

        string FontAdi { get; set; }

        float FontBuyuklugu { get; set; }

        bool FontBold { get; set; }

        bool FontUnderline { get; set; }

        int YatayHizalamaTipi { get; set; }

        int DuseyHizalamaTipi { get; set; }

        bool KelimeBol { get; set; }
    }

    /// <summary>
    /// The same COM rule applies: keep the Guid and member order stable.
    /// </summary>
    [Guid("79490616-0694-4689-ABCD-B491DD2463AD"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IReportBuilder
    {
        void AddFormattedDocVariable(string DocVaribleName, string FormattedValue);
        void AssignValues(int DBType, int FoyKodu, int RaporKodu, string RaporBasligi, string DefaultPrinter, int NumberOfCopies, string KullaniciAdi, bool Preview, bool KayitliRaporGoster);
        void PrepareEngine();
        void KullaniciRaporParametreleriniHazirla();
        void ShowKullaniciRaporHazirlama();
        void ShowReport();
        string GetDocumentVariable(string VariableName);
        void SetDocumentVariable(string VariableName, object Value);

        System.Collections.Hashtable DocumentVariables { get; }

        string ReportBody { get; set; }

        int FoyKodu { get; set; }

        int RaporKodu { get; set; }

        string RaporBasligi { get; set; }

        int NumberOfCopies { get; set; }

        string Kullanici { get; set; }

        bool Preview { get; set; }

        bool KayitliRaporGoster { get; set; }

        bool KullaniciRaporuMu { get; set; }

        bool DevamEt { get; set; }

        int DBType { get; set; }

        string DefaultPrinter { get; set; }

        string ConnectionString { get; set; }

        string[] DocumentVariablesKeys { get; }

        float FontSizeToCheck { get; set; }

        float NewFontSize { get; set; }
    }

    /// <summary>
    /// The Guid and member order must stay stable for COM clients.
    /// </summary>
    [ComVisible(true), Guid("F924C63F-DB37-4809-8C77-737852CD7F5E"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITableBuilder
    {
        void AddNewTable(ITablo NewTableDefiniton);
        object GetTablesDocument();
    }

    /// <summary>
    /// The Guid and member order must stay stable for COM clients.
    /// </summary>
    [Guid("04A8BFDC-04C2-458C-A6D2-86679E67DB6C"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITablo
    {
        ITabloSutunu AddSutun(string Baslik, float Genislik);
        void InitTabloVerisi(int SatirSayisi, int SutunSayisi);
        void SetTabloHucreDegeri(int Satir, int Sutun, string Deger);

        string Baslik { get; set; }

        float Sol { get; set; }

        float Padding { get; set; }

        bool SonSatiriMergeEt { get; set; }

        int SonSatirHizalamaTipi { get; set; }

        IKarakterOzellikleri BaslikGorunumu { get; set; }

        bool SutunBasliklariniYaz { get; set; }

        List<string[]> TabloVerisi { get; set; }

        int TabloBaslikSatiriCerceveTipi { get; set; }

        int SutunBasliklariCerceveTipi { get; set; }

        int IcerikCerceveTipi { get; set; }

        int SonSatirCerceveTipi { get; set; }

        int SutunSayisi { get; set; }

        int SatirSayisi { get; }
    }

    /// <summary>
    /// The Guid and member order must stay stable for COM clients.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0A10C771-D447-43B0-B878-86A2000C3CBE")]
    public interface ITabloSutunu
    {
        string Baslik { get; set; }

        float Genislik { get; set; }

        IKarakterOzellikleri BaslikGorunumu { get; set; }

        IKarakterOzellikleri IcerikGorunumu { get; set; }
    }

    /// <summary>
    /// The values are explicit, MSSQLServer 1 and MSAccess 2, so 0 is not a named member.
    /// </summary>
    public enum VeritabaniTipleri
    {
        MSAccess = 2,
        MSSQLServer = 1
    }
}
