INSERT INTO [:auditTableName:]
    SELECT GETDATE(), o.[ID], i.[ID] FROM inserted i INNER JOIN [AuditOperationType] o ON o.[Code] = N':auditOperationTypeCode:';