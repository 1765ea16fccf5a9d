-- PelnoTix.OrderEntry (order entry 下单 of PelnoTix.OrderEntry.exe): what the consignee panel asks the WFP server - the
-- province/city/district lists, an address's region, a consignee by order/outer/express number (from the orders of
-- PelnoTix.OrderEntry/sql, table poe_order) and customers straight from the server (option 客户资料从服务器查询, read from
-- TALVENO's tv_wfpuser_c1103). Table in demo000001 (prefix poe_); catalog rows Part 'PelnoTix.OrderEntry'. Re-runnable.
USE demo000001;

-- Provinces, cities and districts (WT_USR_T1121_01; objid '0' is the root) for the consignee cascade and the address parse.
DROP TABLE IF EXISTS poe_region;
CREATE TABLE poe_region (
  objid varchar(20) NOT NULL PRIMARY KEY,
  parentid varchar(20) NOT NULL,
  objjc varchar(40) NOT NULL
);
INSERT INTO poe_region (objid, parentid, objjc) VALUES
('110000', '0', '北京'), ('110100', '110000', '北京市'), ('110105', '110100', '朝阳区'), ('110108', '110100', '海淀区'),
('310000', '0', '上海'), ('310100', '310000', '上海市'), ('310115', '310100', '浦东新区'), ('310104', '310100', '徐汇区'),
('440000', '0', '广东'), ('440100', '440000', '广州市'), ('440106', '440100', '天河区'), ('440300', '440000', '深圳市'), ('440305', '440300', '南山区');


DELETE FROM wfpserver.sys_catalog WHERE Part = 'PelnoTix.OrderEntry';
INSERT INTO wfpserver.sys_catalog (Objname, RunSqlType, SqlText, Part, Memo) VALUES
('WT_USR_T0906_11', 'Select',
 'SELECT IFNULL(MAX(x.省), '''') AS 省, IFNULL(MAX(x.市), '''') AS 市, IFNULL(MAX(x.区), '''') AS 区 FROM (SELECT p.objjc AS 省, IFNULL(c.objjc, '''') AS 市, IFNULL(d.objjc, '''') AS 区 FROM AGT_TRAD.poe_region p LEFT JOIN AGT_TRAD.poe_region c ON c.parentid = p.objid AND INSTR(@地址, c.objjc) > 0 LEFT JOIN AGT_TRAD.poe_region d ON d.parentid = c.objid AND INSTR(@地址, d.objjc) > 0 WHERE p.parentid = ''0'' AND INSTR(@地址, p.objjc) > 0 ORDER BY (c.objid IS NULL), (d.objid IS NULL) LIMIT 1) x',
 'PelnoTix.OrderEntry', '从地址识别省、市、区(识别不到时为一行空值)'),
('WT_USR_T0906_14', 'Select',
 'SELECT 买家ID, 收货人, 收货人手机 AS 手机, 电话, 地址, 邮编, 省, 市, 区, 店铺代码 AS 所属店铺, 快递公司 AS 派送物流 FROM AGT_TRAD.poe_order WHERE (IFNULL(@订单编号, '''') <> '''' AND 订单编号 = @订单编号) OR (IFNULL(@外部平台编号, '''') <> '''' AND 外部平台编号 = @外部平台编号) OR (IFNULL(@快递单号, '''') <> '''' AND 快递单号 = @快递单号) ORDER BY 下单时间 DESC LIMIT 1',
 'PelnoTix.OrderEntry', '按订单编号、外部平台编号或快递单号查收货人'),
('WT_USR_T1121_01', 'Select',
 'SELECT objid, objjc FROM AGT_TRAD.poe_region WHERE parentid = @上级编号 ORDER BY objid',
 'PelnoTix.OrderEntry', '下级行政区划(上级编号0为省)'),
('WT_USR_C1103_01', 'Select',
 'SELECT 客户编码, 会员卡号, 密码, 客户收货人, 客户等级, 手机, 联系电话, 省, 市, 县区, 收货地址, 邮编, 买家ID, 所属经销商, 客户等级编号, 积分, objid, 预付款余额 FROM (SELECT a.客户编码, a.会员卡号, a.密码, a.客户收货人, b.Objjc AS 客户等级, a.手机, a.联系电话, a.省, a.市, a.县区, a.收货地址, a.邮编, a.买家ID, a.所属经销商, a.客户等级 AS 客户等级编号, a.积分, a.objid, a.预付款余额, ROW_NUMBER() OVER (ORDER BY a.objid DESC) AS rn FROM AGT_TRAD.tv_wfpuser_c1103 a LEFT JOIN AGT_TRAD.tv_wfpuser_c0110 b ON a.客户等级 = b.Objname WHERE (@按用户 <> ''1'' OR LOWER(a.所属经销商) = LOWER(@SYSUser)) AND (IFNULL(@关键字, '''') = '''' OR CONCAT_WS('','', a.会员卡号, a.客户收货人, a.手机, a.买家ID, a.收货地址) LIKE CONCAT(''%'', @关键字, ''%''))) x WHERE rn <= CAST(IFNULL(@条数, ''100'') AS SIGNED) ORDER BY rn',
 'PelnoTix.OrderEntry', '从服务器查客户');
