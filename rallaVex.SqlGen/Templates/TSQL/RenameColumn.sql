IF COL_LENGTH(N'[:schemaName:].[:tableName:]', N':oldColumnName:') IS NOT NULL
   AND COL_LENGTH(N'[:schemaName:].[:tableName:]', N':newColumnName:') IS NULL
    EXEC sp_rename N'[:schemaName:].[:tableName:].[:oldColumnName:]', N':newColumnName:', 'COLUMN';
