-- Table [:schemaName:].[:tableName:]
IF OBJECT_ID(N'[:schemaName:].[:tableName:]', N'U') IS NULL
    CREATE TABLE [:schemaName:].[:tableName:] (:columns:,
        :primaryKey:
    );
GO
:columnMutations:
GO
:addAlterColumns:
GO
:dropTriggers:
:dropIndexes:
:dropDefaultConstraints:
GO
:createDefaultConstraints:
:createIndexes:
GO
:inserts:
GO
:createTriggers:
