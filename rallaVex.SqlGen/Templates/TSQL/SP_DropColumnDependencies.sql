    SET NOCOUNT ON;
    DECLARE @table nvarchar(600) = QUOTENAME(@schemaname) + N'.' + QUOTENAME(@tablename);
    DECLARE @sql nvarchar(max) = N'';
    -- default constraints of the column
    SELECT @sql = @sql + N'ALTER TABLE ' + @table + N' DROP CONSTRAINT ' + QUOTENAME(dc.name) + N';'
    FROM sys.default_constraints dc
    WHERE dc.parent_object_id = OBJECT_ID(@table) AND COL_NAME(dc.parent_object_id, dc.parent_column_id) = @columnname;
    -- foreign keys on the column or referencing it
    SELECT @sql = @sql + N'ALTER TABLE ' + QUOTENAME(OBJECT_SCHEMA_NAME(fk.parent_object_id)) + N'.' + QUOTENAME(OBJECT_NAME(fk.parent_object_id))
        + N' DROP CONSTRAINT ' + QUOTENAME(fk.name) + N';'
    FROM sys.foreign_keys fk
    WHERE EXISTS (SELECT 1 FROM sys.foreign_key_columns fkc WHERE fkc.constraint_object_id = fk.object_id
        AND ((fkc.parent_object_id = OBJECT_ID(@table) AND COL_NAME(fkc.parent_object_id, fkc.parent_column_id) = @columnname)
          OR (fkc.referenced_object_id = OBJECT_ID(@table) AND COL_NAME(fkc.referenced_object_id, fkc.referenced_column_id) = @columnname)));
    -- unique constraints and indexes holding the column, the primary key aside
    SELECT @sql = @sql + CASE WHEN i.is_unique_constraint = 1
        THEN N'ALTER TABLE ' + @table + N' DROP CONSTRAINT ' + QUOTENAME(i.name)
        ELSE N'DROP INDEX ' + QUOTENAME(i.name) + N' ON ' + @table END + N';'
    FROM sys.indexes i
    WHERE i.object_id = OBJECT_ID(@table) AND i.is_primary_key = 0
        AND EXISTS (SELECT 1 FROM sys.index_columns ic WHERE ic.object_id = i.object_id AND ic.index_id = i.index_id
            AND COL_NAME(ic.object_id, ic.column_id) = @columnname);
    EXEC sp_executesql @sql;