-- Schema :schemaName:
IF SCHEMA_ID(N':schemaName:') IS NULL
    EXEC(N'CREATE SCHEMA [:schemaName:]');
GO
:dropAuxStoredProcedures:
GO
:auxStoredProcedures:
GO
:tables:
