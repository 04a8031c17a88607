IF OBJECT_ID(N'[:schemaName:].[:name:]', N'TR') IS NOT NULL
    DROP TRIGGER [:schemaName:].[:name:];
