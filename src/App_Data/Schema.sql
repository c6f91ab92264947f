-- Schema of the acknowledgement data; the database file Jalsano.db is made from it.
CREATE TABLE IF NOT EXISTS Branch
(
    BranchID INTEGER PRIMARY KEY,
    BranchCode TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS Deductor
(
    DeductorID INTEGER PRIMARY KEY,
    BranchID INTEGER NOT NULL REFERENCES Branch (BranchID),
    DeductorName TEXT NOT NULL
);

-- One row per quarter's generated e-return (FormID 1 = Form 15G, 2 = Form 15H).
CREATE TABLE IF NOT EXISTS Acknowledgement
(
    AckID INTEGER PRIMARY KEY,
    BranchID INTEGER NOT NULL REFERENCES Branch (BranchID),
    FormID INTEGER NOT NULL,
    QuarterID INTEGER NOT NULL,
    RRNO TEXT NOT NULL DEFAULT '',
    RRDate DATETIME,
    EReturnGeneratedDate DATETIME NOT NULL,
    IsValid INTEGER NOT NULL DEFAULT 1,
    IsUploaded INTEGER NOT NULL DEFAULT 0
);

-- Revised numbers of corrections; ReviseNumber stays 0 until the revision is used.
CREATE TABLE IF NOT EXISTS AcknowledgementRevision
(
    AcknorevID INTEGER PRIMARY KEY,
    BranchID INTEGER NOT NULL REFERENCES Branch (BranchID),
    FormID INTEGER NOT NULL,
    QuarterID INTEGER NOT NULL,
    RevNum TEXT NOT NULL,
    RevFiledDate DATETIME NOT NULL,
    ReviseNumber INTEGER NOT NULL DEFAULT 0
);
