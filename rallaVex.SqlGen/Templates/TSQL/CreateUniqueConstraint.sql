IF OBJECT_ID(N'[:schemaName:].[:indexName:]', N'UQ') IS NULL
    ALTER TABLE [:schemaName:].[:tableName:] ADD CONSTRAINT [:indexName:] UNIQUE (:indexColumns:);
