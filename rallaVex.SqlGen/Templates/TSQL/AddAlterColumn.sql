IF COL_LENGTH(N'[:schemaName:].[:tableName:]', N':columnName:') IS NULL
    ALTER TABLE [:schemaName:].[:tableName:] ADD [:columnName:] :type: :identity: :null: :default:;
ELSE IF NOT EXISTS (SELECT 1 FROM sys.indexes i INNER JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
                    WHERE i.is_primary_key = 1 AND i.object_id = OBJECT_ID(N'[:schemaName:].[:tableName:]')
                      AND COL_NAME(ic.object_id, ic.column_id) = N':columnName:')
BEGIN
    EXEC [:schemaName:].[DropColumnDependencies] N':schemaName:', N':tableName:', N':columnName:';
    ALTER TABLE [:schemaName:].[:tableName:] ALTER COLUMN [:columnName:] :type: :null:;
END
