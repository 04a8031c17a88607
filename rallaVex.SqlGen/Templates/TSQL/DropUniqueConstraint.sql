IF OBJECT_ID(N'[:schemaName:].[:indexName:]', N'UQ') IS NOT NULL
    ALTER TABLE [:schemaName:].[:tableName:] DROP CONSTRAINT [:indexName:];
