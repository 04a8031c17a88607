IF OBJECT_ID(N'[:schemaName:].[:name:]', N'D') IS NULL
    ALTER TABLE [:schemaName:].[:tableName:] ADD :defaultConstraint: FOR [:columnName:];
