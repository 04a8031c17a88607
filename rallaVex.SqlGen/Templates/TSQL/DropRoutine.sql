IF OBJECT_ID(N'[:schemaName:].[:name:]') IS NOT NULL
    DROP :routineType: [:schemaName:].[:name:];