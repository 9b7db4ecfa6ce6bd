-- Tables of FuzzyDALREBEX. Run in the database that ConnectionString (App.config) names.
-- Every table has Name, then Document: XQModel.SaveXQ inserts without a column list, and
-- XQModel.RunQuery calls Document.query on the XML table.
CREATE TABLE [XML] ([Name] nvarchar(450) NOT NULL, [Document] xml NULL);
CREATE TABLE [DTD] ([Name] nvarchar(450) NOT NULL, [Document] nvarchar(max) NULL);
CREATE TABLE [XSD] ([Name] nvarchar(450) NOT NULL, [Document] nvarchar(max) NULL);
CREATE TABLE [XQuery] ([Name] nvarchar(450) NOT NULL, [Document] nvarchar(max) NULL);
CREATE TABLE [FuzzyLabel] ([Name] nvarchar(450) NOT NULL, [Document] nvarchar(max) NULL);
