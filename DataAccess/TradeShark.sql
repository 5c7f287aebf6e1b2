-- The program's start data (TradeShark.s3db at PathManager.TradeSharkDatabasePath), as
-- TradeSharkSchemaReader reads it: the tables and columns it reads, with the SQLite types its
-- casts expect (INTEGER reads as long, INT as int, TINYINT as byte, FLOAT as double, BIT as bool,
-- DATETIME as DateTime stored as ticks). Nothing in the code creates this database; this script
-- makes an empty one: sqlite3 TradeShark.s3db < TradeShark.sql

CREATE TABLE [Group] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [Description] TEXT, [GroupType] INT, [Ordinal] INT, [Updated] DATETIME);
CREATE TABLE [Category] ([Id] INTEGER PRIMARY KEY, [GroupId] INTEGER, [Name] TEXT, [Description] TEXT, [Updated] DATETIME);
CREATE TABLE [Feature] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [Description] TEXT, [Ordinal] INT, [Updated] DATETIME);
CREATE TABLE [Exchange] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [Abbreviation] TEXT, [Description] TEXT, [Hours] TEXT, [Url] TEXT, [CalendarUrl] TEXT, [Updated] DATETIME);
CREATE TABLE [Provider] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [DisplayName] TEXT, [Server] TEXT, [DataPath] TEXT, [URL] TEXT, [UserName] TEXT, [Password] TEXT, [IsActive] BIT, [IsIntraDay] BIT);
CREATE TABLE [ExchangeProvider] ([ExchangeId] INTEGER, [ProviderId] INTEGER, [Offset] FLOAT, [Updated] DATETIME);
CREATE TABLE [Holiday] ([Id] INTEGER PRIMARY KEY, [ExchangeId] INTEGER, [Name] TEXT, [Celebrated] DATETIME, [Updated] DATETIME);
CREATE TABLE [Market] ([Id] INTEGER PRIMARY KEY, [ExchangeId] INTEGER, [Name] TEXT, [MarketType] INT, [DisplayFactor] INT, [ExchangeSymbol] TEXT,
	[ContractMonths] INT, [ContractSize] INT, [ContractUnit] INT, [PointValue] FLOAT, [TickValue] FLOAT, [MinMove] FLOAT, [Currency] INT,
	[DailyPriceLimit] FLOAT, [IsPricePerUnit] BIT, [LicenseCode] TEXT, [Signature] TEXT, [LastTrading] TEXT, [QuotationFactor] FLOAT, [URL] TEXT, [Updated] DATETIME);
CREATE TABLE [MarketCategory] ([Id] INTEGER PRIMARY KEY, [CategoryId] INTEGER, [MarketId] INTEGER, [CategoryMarketFlags] INT, [Updated] DATETIME);
CREATE TABLE [ComplexMarket] ([MarketId] INTEGER, [MarketName] TEXT, [MarketCategoryId] INTEGER, [MarketType] INT, [CategoryId] INTEGER, [CategoryName] TEXT,
	[GroupId] INTEGER, [GroupName] TEXT, [GroupType] INT, [GroupOrdinal] INT, [ExchangeSymbol] TEXT, [ExchangeId] INTEGER, [LicenseCode] TEXT, [Signature] TEXT, [Flags] INT);
CREATE TABLE [Intermarket] ([Id] INTEGER PRIMARY KEY, [MarketId] INTEGER, [ParentMarketId] INTEGER, [IntermarketType] INT, [Correlation] FLOAT, [Duration] INT, [Updated] DATETIME);
CREATE TABLE [Symbol] ([Id] INTEGER PRIMARY KEY, [MarketId] INTEGER, [Name] TEXT, [Description] TEXT, [ContractExpiration] DATETIME, [ContractType] INT, [Updated] DATETIME);

CREATE TABLE [Indicator] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [Abbreviation] TEXT, [Description] TEXT, [GroupType] INT, [Region] INT, [Axis] INT, [Formula] TEXT,
	[Duration] INT, [GroupOrdinal] INT, [Flags] INT, [LookbackPeriods] INT, [LicenseCode] TEXT, [Signature] TEXT, [MinScaleLimit] FLOAT, [MaxScaleLimit] FLOAT, [Updated] DATETIME);
CREATE TABLE [IndicatorItem] ([Id] INTEGER PRIMARY KEY, [IndicatorId] INT, [ConstantValue] FLOAT, [Format] INT, [Name] TEXT, [EditAsType] TEXT, [Abbreviation] TEXT,
	[Heading] TEXT, [Flags] INTEGER, [SeriesIndex] INT, [Label] TEXT, [Ordinal] INTEGER, [Updated] DATETIME);
CREATE TABLE [IndicatorParameter] ([Id] INTEGER PRIMARY KEY, [IndicatorId] INTEGER, [Name] TEXT, [ParameterValue] TEXT, [ParameterMin] FLOAT, [ParameterMax] FLOAT, [Updated] DATETIME);

CREATE TABLE [Template] ([Id] INTEGER PRIMARY KEY, [Name] TEXT, [Description] TEXT, [Flags] INT, [RefID] TEXT, [Updated] DATETIME);
CREATE TABLE [TemplateView] ([TemplateRefId] TEXT, [ViewId] INTEGER, [ViewType] INTEGER, [Name] TEXT);
CREATE TABLE [View] ([Id] INTEGER PRIMARY KEY, [DataBegin] INT, [DataEnd] INT, [BarRange] INT);
CREATE TABLE [Chart] ([Id] INTEGER PRIMARY KEY, [ChartFlags] INT, [TitleFlags] INT, [UISettings] TEXT);
CREATE TABLE [Line] ([Id] INTEGER PRIMARY KEY, [ChartId] INT, [Style] TEXT, [Flags] INT, [Updated] DATETIME);
CREATE TABLE [ItemLine] ([LineId] INTEGER, [ItemId] INT);
CREATE TABLE [HistoryGrid] ([Id] INTEGER PRIMARY KEY, [GridFlags] INTEGER);
CREATE TABLE [HistoryGridColumn] ([HistoryGridId] INTEGER, [ColumnId] INTEGER);
CREATE TABLE [IntelliscanView] ([ViewId] INTEGER, [IntelliscanId] INTEGER);
CREATE TABLE [IntelliScan] ([Id] INTEGER PRIMARY KEY, [Duration] TINYINT, [Name] TEXT, [Flags] INT);
CREATE TABLE [IntelliscanColumn] ([IntelliscanId] INTEGER, [ColumnId] INTEGER);
CREATE TABLE [Column] ([Id] INTEGER PRIMARY KEY, [Ordinal] INT, [Style] TEXT, [Filter] TEXT, [Heading] TEXT, [Formula] TEXT, [Flags] INT, [SortOrder] INT, [Width] FLOAT);
CREATE TABLE [ItemColumn] ([ColumnId] INTEGER, [ItemId] INT);
