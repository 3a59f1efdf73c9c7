-- The tables the library reads and writes: user templates (ReportRecord) and the reports saved into a
-- case file (FoyReportRecord). SQL Server DDL; SQLite reads it too.
CREATE TABLE tblrapor (
    raporkodu int NOT NULL PRIMARY KEY,
    raporadi nvarchar(255),
    rapor image
);

CREATE TABLE tblfoy_rapor (
    foykodu int NOT NULL,
    foyraporkodu int NOT NULL,
    raporkodu int,
    rapor image,
    tarih nvarchar(8),
    kullanici nvarchar(50),
    raporadi nvarchar(255),
    rtfmi tinyint,
    PRIMARY KEY (foykodu, foyraporkodu)
);
