IF EXISTS (SELECT 1 FROM [:schemaName:].[:tableName:] WHERE :conditions:)
    UPDATE [:schemaName:].[:tableName:] SET :setValues: WHERE :conditions:;
ELSE
    INSERT INTO [:schemaName:].[:tableName:] (:columnNames:) VALUES (:values:);
