-- Payment-gateway database for MariaDB; safe to run again.
CREATE DATABASE IF NOT EXISTS PG;
CREATE USER IF NOT EXISTS 'pg'@'localhost' IDENTIFIED BY 'pg';
GRANT ALL PRIVILEGES ON PG.* TO 'pg'@'localhost';
USE PG;
CREATE TABLE IF NOT EXISTS BankProductMapping (
    sBankCode VARCHAR(20) NOT NULL,
    sProductCode VARCHAR(50) NOT NULL DEFAULT '',
    sSubProductCode VARCHAR(50) NOT NULL DEFAULT '',
    sATOMRequestHASHKey VARCHAR(256) NOT NULL
);
-- The bank's rows; an empty product or sub-product code matches any.
CREATE OR REPLACE PROCEDURE stp_GetBankProductMappingDetails(IN pBankCode VARCHAR(20), IN pProductCode VARCHAR(50), IN pSubProductCode VARCHAR(50))
    SELECT * FROM BankProductMapping
    WHERE sBankCode = pBankCode
        AND (pProductCode = '' OR sProductCode = pProductCode)
        AND (pSubProductCode = '' OR sSubProductCode = pSubProductCode);
