-- Schema dbo keeps the code's dbo.X names.
create schema dbo;
create table dbo.SYS_USERMENU (USER_ID text, PROC_ID text);
create table dbo.SYS_PROCDAT (PROC_ID text primary key, PROC_TEXT text);
create table dbo.SYS_ZIP32 (Zip32 text, City text, Area text, Road text, Scope text);
create table dbo.STK_FACTORY (MsgId text primary key, UNIT_NAME text, ADDR text, IDNO text);

insert into dbo.SYS_PROCDAT values ('STK_factory', '廠商單位資料維護');
insert into dbo.SYS_USERMENU values ('admin', 'STK_factory');
insert into dbo.SYS_ZIP32 values
('10045', '臺北市', '中正區', '重慶南路1段', '單39號至81號'),
('10048', '臺北市', '中正區', '重慶南路1段', '雙122號以上'),
('10047', '臺北市', '中正區', '館前路', '全'),
('10846', '臺北市', '萬華區', '隆昌街', '全'),
('42495', '臺中市', '和平區', '武陵路', '全');
