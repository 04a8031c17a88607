USE [:databaseName:]
GO
