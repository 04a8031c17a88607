IF COL_LENGTH(N'[:schemaName:].[:tableName:]', N':columnName:') IS NOT NULL
BEGIN
    EXEC [:schemaName:].[DropColumnDependencies] N':schemaName:', N':tableName:', N':columnName:';
    ALTER TABLE [:schemaName:].[:tableName:] DROP COLUMN [:columnName:];
END
