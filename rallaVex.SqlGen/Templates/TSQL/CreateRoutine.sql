CREATE :routineType: [:schemaName:].[:name:] (:parameters:) :returns:
AS
BEGIN
:body:
END