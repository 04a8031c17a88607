IF OBJECT_ID(N'[:FKSchemaName:].[:FKName:]', N'F') IS NULL
    ALTER TABLE [:FKSchemaName:].[:FKTableName:] ADD CONSTRAINT [:FKName:] FOREIGN KEY ([:FKColumnName:]) REFERENCES [:PKSchemaName:].[:PKTableName:] ([:PKColumnName:]);
