-- NavStation database schema, version 2.2, with the fixed rows the program expects.
-- Application.StartUp runs this file through Sql.ExecuteFile when it creates a new
-- database: one statement per batch, each batch ended by a GO line.
CREATE TABLE Configuration (Major tinyint NOT NULL, Minor tinyint NOT NULL)
GO
INSERT INTO Configuration (Major, Minor) VALUES (2, 2)
GO
CREATE TABLE TidalAngle (Date datetime NOT NULL PRIMARY KEY, M2Amplitude smallint NULL, M2Phase real NULL, S2Amplitude smallint NULL, S2Phase real NULL, K1Amplitude smallint NULL, K1Phase real NULL, O1Amplitude smallint NULL, O1Phase real NULL)
GO
CREATE TABLE SeaArea (Id int NOT NULL PRIMARY KEY, Name nvarchar(50) NULL, Description nvarchar(255) NULL, SortOrder int NULL)
GO
INSERT INTO SeaArea (Id, Name, Description, SortOrder) VALUES (0, 'Unknown', 'Unknown', 0)
GO
CREATE TABLE Region (Id int NOT NULL PRIMARY KEY, SeaAreaId int NOT NULL, Name nvarchar(50) NULL, Description nvarchar(255) NULL, SortOrder int NULL)
GO
INSERT INTO Region (Id, SeaAreaId, Name, Description, SortOrder) VALUES (0, 0, 'Unknown', 'Unknown', 0)
GO
CREATE TABLE TidalDataType (Id int NOT NULL PRIMARY KEY, Description nvarchar(50) NULL)
GO
INSERT INTO TidalDataType (Id, Description) VALUES (1, 'Harmonics')
GO
INSERT INTO TidalDataType (Id, Description) VALUES (2, 'Secondary')
GO
INSERT INTO TidalDataType (Id, Description) VALUES (3, 'None')
GO
CREATE TABLE TidalDataSource (Id int NOT NULL PRIMARY KEY, Description nvarchar(50) NULL)
GO
INSERT INTO TidalDataSource (Id, Description) VALUES (1, 'UK Hydrographic Office')
GO
INSERT INTO TidalDataSource (Id, Description) VALUES (2, 'Rijkswaterstaat')
GO
INSERT INTO TidalDataSource (Id, Description) VALUES (3, 'User')
GO
CREATE TABLE Port (Id int NOT NULL PRIMARY KEY, Name nvarchar(50) NULL, RegionId int NOT NULL, Latitude real NULL, Longitude real NULL, TimeZone real NULL, StandardPort bit NULL, Units nvarchar(1) NULL, TidalDataTypeId int NULL, Comments ntext NULL)
GO
CREATE TABLE PortHarmonics (PortId int NOT NULL PRIMARY KEY, TidalDataSourceId int NULL, HarmonicMeanLevel real NULL, HarmonicM2Phase smallint NULL, HarmonicM2Amplitude real NULL, HarmonicS2Phase smallint NULL, HarmonicS2Amplitude real NULL, HarmonicK1Phase smallint NULL, HarmonicK1Amplitude real NULL, HarmonicO1Phase smallint NULL, HarmonicO1Amplitude real NULL, ShallowWater4Phase smallint NULL, ShallowWater4Amplitude real NULL, ShallowWater6Phase smallint NULL, ShallowWater6Amplitude real NULL)
GO
CREATE TABLE PortDifferences (PortId int NOT NULL PRIMARY KEY, StandardPortId int NOT NULL)
GO
CREATE TABLE Mooring (Id int NOT NULL PRIMARY KEY, PortId int NOT NULL)
GO
CREATE TABLE Vessel (Id int NOT NULL PRIMARY KEY)
GO
INSERT INTO Vessel (Id) VALUES (1)
GO
CREATE TABLE Chart (Id int NOT NULL PRIMARY KEY, Reference nvarchar(12) NULL, Name nvarchar(50) NULL, StandardPortId int NULL, MinLatitude real NULL, MinLongitude real NULL, MaxLatitude real NULL, MaxLongitude real NULL, Scale int NULL)
GO
CREATE TABLE TidalDiamond (Id int NOT NULL PRIMARY KEY, Description nvarchar(50) NULL, StandardPortId int NULL, Latitude real NULL, Longitude real NULL)
GO
CREATE TABLE TidalStream (Id int NOT NULL PRIMARY KEY, TidalDiamondId int NOT NULL, Hour smallint NULL, Direction smallint NULL, RateSp float NULL, RateNp float NULL)
GO
CREATE TABLE WaypointType (Id int NOT NULL PRIMARY KEY, Description nvarchar(50) NULL, SortOrder int NULL)
GO
INSERT INTO WaypointType (Id, Description, SortOrder) VALUES (1, 'Waypoint', 1)
GO
INSERT INTO WaypointType (Id, Description, SortOrder) VALUES (2, 'Hazard', 2)
GO
CREATE TABLE IconType (Id int NOT NULL PRIMARY KEY, Description nvarchar(50) NULL, SortOrder int NULL)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (0, 'Dot', 0)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (1, 'House', 1)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (2, 'Fuel', 2)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (3, 'Car', 3)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (4, 'Fish', 4)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (5, 'Point', 5)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (6, 'Anchor', 6)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (7, 'Wreck', 7)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (8, 'Exit', 8)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (9, 'Skull', 9)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (10, 'Flag', 10)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (11, 'Camp', 11)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (12, 'X Circle', 12)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (13, 'Deer', 13)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (14, 'First Aid', 14)
GO
INSERT INTO IconType (Id, Description, SortOrder) VALUES (15, 'Back Track', 15)
GO
CREATE TABLE Waypoint (Id int NOT NULL PRIMARY KEY, GPSCode nvarchar(6) NULL, Name nvarchar(50) NULL, RegionId int NOT NULL, Latitude real NULL, Longitude real NULL, WaypointTypeId int NULL, IconTypeId int NULL, Comments nvarchar(255) NULL)
GO
CREATE TABLE Route (Id int NOT NULL PRIMARY KEY, Number int NOT NULL, Name nvarchar(50) NOT NULL, Comments nvarchar(255) NULL)
GO
CREATE TABLE RouteWaypoint (Id int NOT NULL PRIMARY KEY, RouteId int NOT NULL REFERENCES Route (Id), WaypointId int NOT NULL REFERENCES Waypoint (Id), Sequence int NOT NULL, CONSTRAINT IX_RouteWaypoint UNIQUE (RouteId, Sequence))
GO
CREATE INDEX IX_RouteWaypoint_RouteId ON RouteWaypoint (RouteId)
GO
CREATE INDEX IX_RouteWaypoint_WaypointId ON RouteWaypoint (WaypointId)
GO
CREATE TABLE Passage (Id int NOT NULL PRIMARY KEY, VesselId int NOT NULL, Description nvarchar(50) NULL, StartDate datetime NULL, EndDate datetime NULL, FromPortId int NULL, ToPortId int NULL, MooringId int NULL, EngineHoursStart float NULL, EngineHoursEnd float NULL, Comments nvarchar(255) NULL)
GO
CREATE TABLE LogbookEntry (Id int NOT NULL PRIMARY KEY, PassageId int NOT NULL, DateTime datetime NULL, Log float NULL, CourseSteered int NULL, CourseMadeGood int NULL, SpeedOverGround float NULL, BoatSpeed float NULL, WindSpeedTrue float NULL, WindSpeedApparent float NULL, Position nvarchar(50) NULL, Latitude float NULL, Longitude float NULL, Weather nvarchar(50) NULL, Engine bit NULL, Comments nvarchar(255) NULL)
GO
CREATE TABLE CostCategory (Id int NOT NULL PRIMARY KEY, Description nvarchar(50) NULL, SortOrder int NULL)
GO
INSERT INTO CostCategory (Id, Description, SortOrder) VALUES (1, 'Fuel', 1)
GO
INSERT INTO CostCategory (Id, Description, SortOrder) VALUES (2, 'Mooring', 2)
GO
INSERT INTO CostCategory (Id, Description, SortOrder) VALUES (3, 'Maintenance', 3)
GO
INSERT INTO CostCategory (Id, Description, SortOrder) VALUES (4, 'Equipment', 4)
GO
INSERT INTO CostCategory (Id, Description, SortOrder) VALUES (5, 'Insurance', 5)
GO
INSERT INTO CostCategory (Id, Description, SortOrder) VALUES (6, 'Other', 6)
GO
CREATE TABLE Cost (Id int NOT NULL PRIMARY KEY, PassageId int NULL, VesselId int NOT NULL, CostCategoryId int NOT NULL, Date datetime NULL, Description nvarchar(50) NULL, UnitAmount float NULL, Quantity float NULL, Comments nvarchar(255) NULL)
GO
CREATE TABLE Task (Id int NOT NULL PRIMARY KEY, VesselId int NOT NULL REFERENCES Vessel (Id), Description nvarchar(50) NOT NULL, DueDate datetime NOT NULL, IsRecurring bit NOT NULL, IntervalUnits nvarchar(1) NULL, IntervalValue int NULL, CompletedDate datetime NULL, Comments nvarchar(255) NULL)
GO
