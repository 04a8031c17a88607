IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = N':indexName:' AND object_id = OBJECT_ID(N'[:schemaName:].[:tableName:]'))
    CREATE INDEX [:indexName:] ON [:schemaName:].[:tableName:] (:indexColumns:);
