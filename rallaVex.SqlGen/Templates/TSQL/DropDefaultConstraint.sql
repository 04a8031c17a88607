IF OBJECT_ID(N'[:schemaName:].[:name:]', N'D') IS NOT NULL
    ALTER TABLE [:schemaName:].[:tableName:] DROP CONSTRAINT [:name:];
