-- Data layer :projectName:, versioned T-SQL script
:databases:
