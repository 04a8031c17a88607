GO
CREATE TRIGGER [:schemaName:].[:name:] ON [:schemaName:].[:tableName:] AFTER :dataModificationTypes:
AS
BEGIN
    SET NOCOUNT ON;
    :body:
END
GO
