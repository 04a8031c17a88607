-- Database :databaseName:
:use:
:schemas:
GO
:foreignKeys:
GO
