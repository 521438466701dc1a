-- Schema of the huiyuansoft_Data database, in T-SQL. The SQL Server stand-in (stubs/SqlServer) runs it on a
-- new, empty database file; the tail holds the rows FrmMain's 初始化数据 (scsj) writes after truncating.
-- Money and points are decimal(18,2); times are datetime with getdate() defaults.

CREATE TABLE [t_set_kaika] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [卡号] nvarchar(50) NULL,
    [卡上编号] nvarchar(50) NULL,
    [姓名] nvarchar(50) NULL,
    [会员类型] nvarchar(50) NULL,
    [性别] nvarchar(10) NULL,
    [手机] nvarchar(50) NULL,
    [生日] datetime NULL,
    [有效期至] datetime NULL,
    [剩余金额] decimal(18,2) NULL DEFAULT (0),
    [积分余额] decimal(18,2) NULL DEFAULT (0),
    [剩余次数] int NULL DEFAULT (0),
    [状态] nvarchar(10) NULL DEFAULT ('1'),
    [交易密码] nvarchar(50) NULL DEFAULT (''),
    [店名] nvarchar(50) NULL,
    [开卡时间] datetime NULL DEFAULT (getdate()),
    [最后消费时间] datetime NULL,
    [备注] nvarchar(500) NULL
)
GO
CREATE TABLE [t_set_shop_list] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [编号] nvarchar(50) NULL,
    [名称] nvarchar(100) NULL,
    [兑换需要积分] decimal(18,2) NULL DEFAULT (0),
    [分类] nvarchar(50) NULL,
    [单位] nvarchar(20) NULL,
    [进价] decimal(18,2) NULL DEFAULT (0),
    [零售价] decimal(18,2) NULL DEFAULT (0),
    [允许打折] nvarchar(10) NULL DEFAULT ('是'),
    [允许积分] nvarchar(10) NULL DEFAULT ('是'),
    [名称缩写] nvarchar(100) NULL,
    [库存下限] decimal(18,2) NULL DEFAULT (0)
)
GO
CREATE TABLE [t_set_product_outin] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [编号] nvarchar(50) NULL,
    [名称] nvarchar(100) NULL,
    [入库数量] decimal(18,2) NULL DEFAULT (0),
    [出库数量] decimal(18,2) NULL DEFAULT (0),
    [入库价格] decimal(18,2) NULL DEFAULT (0),
    [出库价格] decimal(18,2) NULL DEFAULT (0),
    [店名] nvarchar(50) NULL,
    [分类] nvarchar(50) NULL,
    [单位] nvarchar(20) NULL,
    [操作人] nvarchar(50) NULL,
    [备注] nvarchar(500) NULL,
    [操作类型] nvarchar(50) NULL,
    [会员卡号] nvarchar(50) NULL,
    [销售单号] nvarchar(50) NULL,
    [兑换消耗积分] decimal(18,2) NULL DEFAULT (0),
    [员工] nvarchar(50) NULL,
    [操作时间] datetime NULL DEFAULT (getdate())
)
GO
CREATE TABLE [t_pos_outin] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL,
    [shopname] nvarchar(50) NULL,
    [usertype] nvarchar(50) NULL,
    [cardNo] nvarchar(50) NULL,
    [c_name] nvarchar(50) NULL,
    [c_ka_type] nvarchar(50) NULL,
    [c_change_type] nvarchar(50) NULL,
    [c_beizhu] nvarchar(500) NULL,
    [n_pay_cash] decimal(18,2) NULL DEFAULT (0),
    [n_pay_card] decimal(18,2) NULL DEFAULT (0),
    [n_pay_bank] decimal(18,2) NULL DEFAULT (0),
    [n_pay_wx] decimal(18,2) NULL DEFAULT (0),
    [n_pay_zfb] decimal(18,2) NULL DEFAULT (0),
    [n_pay_qt] decimal(18,2) NULL DEFAULT (0),
    [n_pay_should] decimal(18,2) NULL DEFAULT (0),
    [n_pay_shiji] decimal(18,2) NULL DEFAULT (0),
    [n_sale_bill] nvarchar(50) NULL,
    [jifeng] decimal(18,2) NULL DEFAULT (0),
    [t_time] datetime NULL DEFAULT (getdate())
)
GO
CREATE TABLE [t_set_login] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [员工号] nvarchar(50) NULL,
    [姓名] nvarchar(50) NULL,
    [归属店] nvarchar(50) NULL,
    [密码] nvarchar(50) NULL DEFAULT (''),
    [头像] image NULL,
    [上次登录时间] datetime NULL,
    [kaika] nvarchar(1) NULL DEFAULT ('1'),
    [xgzl] nvarchar(1) NULL DEFAULT ('1'),
    [delhy] nvarchar(1) NULL DEFAULT ('1'),
    [daoruhy] nvarchar(1) NULL DEFAULT ('1'),
    [edithy] nvarchar(1) NULL DEFAULT ('1'),
    [djhy] nvarchar(1) NULL DEFAULT ('1'),
    [czhy] nvarchar(1) NULL DEFAULT ('1'),
    [salepd] nvarchar(1) NULL DEFAULT ('1'),
    [kskf] nvarchar(1) NULL DEFAULT ('1'),
    [tkth] nvarchar(1) NULL DEFAULT ('1'),
    [sz] nvarchar(1) NULL DEFAULT ('1'),
    [printsz] nvarchar(1) NULL DEFAULT ('1'),
    [addpd] nvarchar(1) NULL DEFAULT ('1'),
    [editpd] nvarchar(1) NULL DEFAULT ('1'),
    [delpd] nvarchar(1) NULL DEFAULT ('1'),
    [rkpd] nvarchar(1) NULL DEFAULT ('1'),
    [ckpd] nvarchar(1) NULL DEFAULT ('1'),
    [pandianpd] nvarchar(1) NULL DEFAULT ('1'),
    [dhjf] nvarchar(1) NULL DEFAULT ('1'),
    [editjf] nvarchar(1) NULL DEFAULT ('1'),
    [qljf] nvarchar(1) NULL DEFAULT ('1'),
    [addyd] nvarchar(1) NULL DEFAULT ('1'),
    [edityg] nvarchar(1) NULL DEFAULT ('1'),
    [delyg] nvarchar(1) NULL DEFAULT ('1'),
    [czyadd] nvarchar(1) NULL DEFAULT ('1'),
    [editczy] nvarchar(1) NULL DEFAULT ('1'),
    [delczy] nvarchar(1) NULL DEFAULT ('1'),
    [editdianpu] nvarchar(1) NULL DEFAULT ('1'),
    [editma] nvarchar(1) NULL DEFAULT ('1'),
    [delall] nvarchar(1) NULL DEFAULT ('1'),
    [xiugaidianpu] nvarchar(1) NULL DEFAULT ('1'),
    [diaobopd] nvarchar(1) NULL DEFAULT ('1'),
    [hyxc] nvarchar(1) NULL DEFAULT ('1'),
    [kskc] nvarchar(1) NULL DEFAULT ('1'),
    [spdr] nvarchar(1) NULL DEFAULT ('1'),
    [needphone] nvarchar(1) NULL DEFAULT ('1'),
    [acceptphone] nvarchar(1) NULL DEFAULT ('1'),
    [acceptksbh] nvarchar(1) NULL DEFAULT ('1'),
    [koufeihave] nvarchar(1) NULL DEFAULT ('1'),
    [czmxhz] nvarchar(1) NULL DEFAULT ('1'),
    [ckhylb] nvarchar(1) NULL DEFAULT ('1'),
    [jfsz] nvarchar(1) NULL DEFAULT ('1')
)
GO
CREATE TABLE [t_set_ComSetting] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [company] nvarchar(100) NULL,
    [联系人] nvarchar(50) NULL,
    [电话] nvarchar(50) NULL,
    [地址] nvarchar(200) NULL,
    [备注] nvarchar(500) NULL
)
GO
CREATE TABLE [t_set_dianpuSetting] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [店名] nvarchar(50) NULL,
    [联系人] nvarchar(50) NULL,
    [电话] nvarchar(50) NULL,
    [地址] nvarchar(200) NULL,
    [备注] nvarchar(500) NULL
)
GO
CREATE TABLE [t_set_shop_type] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [分类] nvarchar(50) NULL
)
GO
CREATE TABLE [t_set_HuiYuanLeixing_Setting] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [会员卡类型] nvarchar(50) NULL,
    [有效期长度] int NULL DEFAULT (0),
    [有效期单位] int NULL DEFAULT (3),
    [打折比例] decimal(18,2) NULL DEFAULT (100),
    [积分比例] decimal(18,2) NULL DEFAULT (0)
)
GO
CREATE TABLE [t_set_staff] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [员工号] nvarchar(50) NULL,
    [姓名] nvarchar(50) NULL,
    [手机] nvarchar(50) NULL,
    [提成比例] decimal(18,2) NULL DEFAULT (0),
    [店名] nvarchar(50) NULL
)
GO
CREATE TABLE [t_set_cika] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL,
    [卡号] nvarchar(50) NULL,
    [姓名] nvarchar(50) NULL,
    [编号] nvarchar(50) NULL,
    [名称] nvarchar(100) NULL,
    [剩余次数] int NULL DEFAULT (0),
    [店名] nvarchar(50) NULL,
    [操作时间] datetime NULL DEFAULT (getdate())
)
GO
CREATE TABLE [t_set_Bill] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [销售单号] nvarchar(50) NULL,
    [会员卡号] nvarchar(50) NULL,
    [姓名] nvarchar(50) NULL,
    [应收金额] decimal(18,2) NULL DEFAULT (0),
    [实收金额] decimal(18,2) NULL DEFAULT (0),
    [支付方式] nvarchar(50) NULL,
    [操作人] nvarchar(50) NULL,
    [店名] nvarchar(50) NULL,
    [备注] nvarchar(500) NULL,
    [操作时间] datetime NULL DEFAULT (getdate())
)
GO
CREATE TABLE [sqllog] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [操作记录] nvarchar(500) NULL,
    [操作结果] nvarchar(max) NULL,
    [操作人] nvarchar(50) NULL,
    [操作时间] datetime NULL DEFAULT (getdate())
)
GO
insert into t_set_ComSetting (company) values('您的公司')
insert into t_set_login (员工号,姓名,归属店,密码) values('10000','admin','您的公司','')
insert into t_set_dianpuSetting (店名) values('您的公司')
insert into t_set_shop_type (分类) values('默认商品')
insert into t_set_HuiYuanLeixing_Setting(会员卡类型,有效期长度,有效期单位,打折比例,积分比例) values('默认会员','10','3','100','0')
GO
