/*
 * Hosts the Chromium-based main window, which loads html/index.html and links that page to the
 * WinForms side of the member system. The constructor registers a JavaScript object named my. When
 * the page calls one of its functions, the handler moves onto the UI thread, checks the current
 * user's permission where a check is coded, and then opens the matching form or runs a database
 * action. Results go back to the page through ExecuteJavascript calls to page functions such as
 * sendTodayMoney, which the dashboard helpers make from BackgroundWorker threads after querying
 * SQL Server through global.sqlhelp. Page load, a global value-changed event and a five-second
 * backup timer also push the user name, shop, head image, update status and backup results to the
 * page. The flags BeginBf and isInBackUp are shared by the timer, the update check and the close
 * handler, so an update restart or an application exit does not cut off a running backup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Chromium.Event;
using MetroFramework;
using MetroFramework.Forms;
using NetDimension.NanUI;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using 会员管理系统.Class;
using MaterialSkin;
using 会员管理系统.日常业务;
using 会员管理系统.会员管理.会员列表;
using 会员管理系统.日常业务.非营业收支;
using 会员管理系统.会员管理;
using 会员管理系统.会员管理.冻结解冻;
using 会员管理系统.会员管理.会员续次;
using 会员管理系统.日常业务.快速扣费;
using 会员管理系统.日常业务.快速扣次;
using 会员管理系统.商品管理.导入商品;
using 会员管理系统.报表查询.销售单据;
using 会员管理系统.报表查询.销售汇总;
using 会员管理系统.报表查询.充值消费汇总;
using 会员管理系统.报表查询.销售明细;
using 会员管理系统.报表查询.日报月报;
using 会员管理系统.关于帮助.操作日志;
using 会员管理系统.关于帮助.反馈投诉;
using 会员管理系统.关于帮助.开店加盟;
using 会员管理系统.关于帮助.联系客服;
using 会员管理系统.关于帮助.关于我们;
using 会员管理系统.关于帮助.远程协助;
using 会员管理系统.系统设置.打印设置;
using 会员管理系统.系统设置.登录短信;
using 会员管理系统.系统设置.删除数据;
using 会员管理系统.系统设置.员工管理;
using 会员管理系统.店铺分析.充值走势;
using 会员管理系统.店铺分析.开户走势;
using 会员管理系统.店铺分析.销售走势;
using 会员管理系统.营销管理.修改积分;
using 会员管理系统.报表查询.提成明细;
using System.Data.OleDb;
using 会员管理系统.申办会籍;
using ZXing;
using ZXing.Common;
using 会员管理系统.营销管理.积分兑换;
using 会员管理系统.营销管理.积分兑换记录;
using 会员管理系统.营销管理.积分设置;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;

using Newtonsoft.Json;

namespace 会员管理系统
{
    /// <summary>
    /// 销售首页FORM
    /// </summary>
    public partial class FrmMain : Formium
    {
        /// <summary>
        /// Holds the shared MaterialSkinManager instance. Because the field is readonly, it can
        /// only be assigned in the constructor, which does so at its end.
        /// </summary>
        private readonly MaterialSkinManager materialSkinManager;
        /// <summary>
        /// Public hex colour string. The theme set at the end of the constructor uses MaterialSkin
        /// Primary and Accent constants, not this value.
        /// </summary>
        public string BaseColor = "#37474f";
        #region 公共属性
        /// <summary>
        /// Arms the timed backup. A tick at or before the configured backup time sets it, and
        /// running a backup clears it. As a result one backup runs each time the clock passes that
        /// time, not one on every five-second tick afterwards.
        /// </summary>
        private bool BeginBf = false;
        /// <summary>
        /// True while timer1_Tick is running BACKUP DATABASE. The update check and
        /// FrmMain_FormClosed read it so they do not restart or exit the application during a
        /// backup.
        /// </summary>
        private bool isInBackUp = false;
        #endregion
        #region 窗体
        /// <summary>
        /// The base Formium constructor receives the page to load, built from the process's current
        /// directory. The page is therefore found only when the working directory is the
        /// application folder.
        /// </summary>
        public FrmMain(FrmLogin fl) : base(System.Environment.CurrentDirectory + "\\html\\index.html")
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
           
            // OnLoadEnd can fire for several frames. The handler acts only on the main frame, and
            // only then pushes the background, head image and update status, because the page's
            // JavaScript functions must exist before ExecuteJavascript can call them.
            this.LoadHandler.OnLoadEnd += LoadHandler_OnLoadEnd;


            #region 窗体自定义
            // Creates a global JavaScript object named my. Each AddFunction below adds one entry
            // point to it that the page can call, for example my.opencalc(). None of the handlers
            // read args, so no data comes in from the page with these calls.
            Chromium.WebBrowser.JSObject main = this.GlobalObject.AddObject("my");
            Chromium.WebBrowser.JSFunction calc = main.AddFunction("opencalc");//系统计算器
            // Execute callbacks are wrapped in RequireUIThread so that forms and message boxes are
            // created on the WinForms UI thread, not on the thread that delivers the JavaScript
            // call.
            calc.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Starts the Windows calculator as a separate process. The window does not
                    // wait for it to exit.
                    Process.Start("calc.exe");
                });
            };
            Chromium.WebBrowser.JSFunction func_url = main.AddFunction("openweburl");//官网
            func_url.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Calls the static OpenSite helper of the customer-service form directly,
                    // without opening that form.
                    关于帮助.联系客服.Frm_Info_service.OpenSite();
                });
            };
            Chromium.WebBrowser.JSFunction suoding = main.AddFunction("suoding");//系统锁定
            suoding.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // The main window is hidden while the lock dialog runs modally and receives
                    // this form. Close then disposes the dialog before the window is enabled
                    // again.
                    this.Hide();
                    FormMain.FrmSuoding suodingFrm = new FormMain.FrmSuoding(this);
                    suodingFrm.ShowDialog();
                    suodingFrm.Close();
                    this.Enabled = true; // a form hidden during a modal dialog may come back disabled

                });
            };
            
            Chromium.WebBrowser.JSFunction rili = main.AddFunction("rili");//日历
            rili.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // The calendar dialog is modal, so this handler does not return until the
                    // calendar is closed.
                    FrmRl rlfrm = new FrmRl();
                    rlfrm.ShowDialog();                    
                });
                    
            };
            Chromium.WebBrowser.JSFunction changebj = main.AddFunction("changebj");// 设置背景小窗体
            changebj.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // FrmBj receives this form and is shown modeless, unlike most forms opened
                    // here, so the main page stays usable while it is open. changeBj below is the
                    // public method that forwards a background name to the page.
                    new FormMain.FrmBj(this).Show();
                });
            };
            Chromium.WebBrowser.JSFunction spxs = main.AddFunction("spxs"); //商品销售
            spxs.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // This is the permission pattern used by most module functions. GetPerMission
                    // is called for global.static_userid right before global.static_perMisson is
                    // read, so the check sees what that call just loaded, not a value left by an
                    // earlier action. A false flag shows the standard no-permission message and
                    // opens nothing.
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.salepd)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        Frm_Product frm_Product = new Frm_Product();
                        frm_Product.ShowDialog();
                    }                
                  

                });
            };
            Chromium.WebBrowser.JSFunction kskf = main.AddFunction("kskf"); //快速扣费
            kskf.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.kskf)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                     // Quick deduction is gated by the kskf flag; quick count deduction in kskc
                     // has its own kskc flag.
                     Frm_Quick_deduction frm_Quick= new Frm_Quick_deduction();
                     frm_Quick.ShowDialog();
                    }
                     
                });
            };
            Chromium.WebBrowser.JSFunction tkth = main.AddFunction("tkth"); //退款/退货
            tkth.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.tkth)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                       // Frm_Sales_Bills serves several entry points. The first argument selects
                       // the mode: 顾客退货 here for returns, while dyxp passes 打印小票 and xsdj passes
                       // 销售单据. Only the first two are permission-checked.
                       new 报表查询.销售单据.Frm_Sales_Bills("顾客退货", "").ShowDialog();
                    }
                    
                });
            };
            Chromium.WebBrowser.JSFunction xtsz = main.AddFunction("xtsz");  //系统设置
            xtsz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // System settings are gated by the editdianpu flag. The modeless shop switch
                    // in changeDp checks xiugaidianpu instead.
                    if (!global.static_perMisson.editdianpu)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new Frm_xtsz().ShowDialog();
                    }
                    
                });
               
            };
            Chromium.WebBrowser.JSFunction fyysz = main.AddFunction("fyysz");  //非营业收支
            fyysz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Non-business income and expense is gated by the sz flag.
                    if (!global.static_perMisson.sz)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new Frm_Non_business().ShowDialog();
                    }
                    
                });
                
            };
            Chromium.WebBrowser.JSFunction dyxp = main.AddFunction("dyxp");  //打印小票补打
            dyxp.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Reprinting receipts is gated by printsz, the print-settings flag. The 打印设置
                    // form opened by dysz itself has no check.
                    if (!global.static_perMisson.printsz)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new 报表查询.销售单据.Frm_Sales_Bills("打印小票", "").ShowDialog();
                    }
                    
                });
            };
            
            Chromium.WebBrowser.JSFunction jb = main.AddFunction("jb"); //交班
            jb.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Shift handover opens without a permission check. jrsf opens the same
                    // Frm_Handover form.
                    new Frm_Handover().ShowDialog();


                });
            };
            Chromium.WebBrowser.JSFunction hylb = main.AddFunction("hylb"); //会员列表
            hylb.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // The member list needs ckhylb. srtx opens the same form in birthday mode
                    // without that check.
                    if (!global.static_perMisson.ckhylb)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        Frm_huiyuan_manage frm = new Frm_huiyuan_manage();
                        frm.ShowDialog();
                    }
                    
                });
            };

            Chromium.WebBrowser.JSFunction hydr = main.AddFunction("hydr"); // 会员导入
            hydr.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.daoruhy)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        // Member import is gated by daoruhy. Product import in spdr uses the
                        // separate spdr flag.
                        Frm_Import frm = new Frm_Import();
                        frm.ShowDialog();
                    }
                    
                });
            };

            Chromium.WebBrowser.JSFunction khxh = main.AddFunction("khxh"); //开卡/续会

            khxh.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.kaika)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        // Opened with no arguments for a new card. xgzl opens the same form in
                        // 修改资料 mode with a looked-up row.
                        Frm_ka_kaitong frm = new Frm_ka_kaitong();
                        frm.ShowDialog();
                    }
                    
                });
            };

            Chromium.WebBrowser.JSFunction hycz = main.AddFunction("hycz"); //会员充值

            hycz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.czhy)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        // The lookup dialog closes before GetKa is read, so the entry is taken
                        // from the closed form. hycz and xgjf test it with Length, while xgzl,
                        // jcdj and gsdj compare it with "".
                        Frm_Edit_From_Ka frm = new Frm_Edit_From_Ka();
                        frm.ShowDialog();
                        string txtKaqu = frm.GetKa();
                        try
                        {
                            // An empty entry ends the action without a message. If GetKa returned
                            // null, Length would throw and the catch below would show that
                            // exception's message.
                            if (txtKaqu.Length == 0)
                            {
                                return;
                            }
                            // When acceptphone is set, the entry may match either 卡号 or 手机;
                            // otherwise it must match 卡号. SqlEscape doubles single quotes so the
                            // entry stays inside its quoted literal. The same lookup is repeated
                            // in xgzl, jcdj, gsdj and xgjf.
                            DataSet data = global.static_perMisson.acceptphone ? global.sqlhelp.query("select * from t_set_kaika where 卡号='" + SqlEscape(txtKaqu) + "'" + " or 手机= '" + SqlEscape(txtKaqu) + "'", true, true) :
                                global.sqlhelp.query("select * from t_set_kaika where 卡号 =" + "'" + SqlEscape(txtKaqu) + "'", true, true);
                            // Exactly one row is required. Zero rows means no member was found.
                            // More than one row asks the user to search by card number instead;
                            // for example, a phone number stored on two member records returns
                            // rowcount 2 and the action stops there.
                            int rowcount = data.Tables[0].Rows.Count;
                            if (rowcount == 0)
                            {
                                MetroMessageBox.Show(this, "信息不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (rowcount > 1)
                            {
                                MetroMessageBox.Show(this, "此条信息有多个数据，请按卡号查询！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // The single-row DataSet is passed whole to the recharge form.
                            Frm_Ka_Chongzhi czFrm = new Frm_Ka_Chongzhi(data);
                            czFrm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            // Any exception from the lookup or from the recharge form is shown as
                            // a message and does not reach the browser callback.
                            MetroMessageBox.Show(this, ex.Message);
                        }

                    }
                    
                });
            };

            Chromium.WebBrowser.JSFunction xgzl = main.AddFunction("xgzl"); //修改资料

            xgzl.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.xgzl)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{

                        // Here the whole lookup, including the dialog, is inside the try. The test
                        // is txtKaqu == "", so a null from GetKa is not caught by it. SqlEscape
                        // returns null unchanged and concatenation turns it into an empty literal,
                        // which is sent to the query.
                        try
                        {
                            Frm_Edit_From_Ka frm = new Frm_Edit_From_Ka();
                            frm.ShowDialog();
                            string txtKaqu = frm.GetKa();
                            if (txtKaqu == "")
                            {
                                return;
                            }

                            DataSet data = global.static_perMisson.acceptphone ? global.sqlhelp.query("select * from t_set_kaika where 卡号='" + SqlEscape(txtKaqu) + "'" + " or 手机= '" + SqlEscape(txtKaqu) + "'", true, true) :
                                global.sqlhelp.query("select * from t_set_kaika where 卡号 =" + "'" + SqlEscape(txtKaqu) + "'", true, true);
                            int rowcount = data.Tables[0].Rows.Count;
                            if (rowcount == 0)
                            {
                                MetroMessageBox.Show(this, "信息不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (rowcount > 1)
                            {
                                MetroMessageBox.Show(this, "此条信息有多个数据，请按卡号查询！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // The same form used for new cards in khxh, here given the 修改资料 mode
                            // string and the found row set.
                            Frm_ka_kaitong czFrm = new Frm_ka_kaitong("修改资料", data);
                            czFrm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            MetroMessageBox.Show(this, ex.Message);
                        }
                    }
                   

                });
            };
            Chromium.WebBrowser.JSFunction qxsz = main.AddFunction("qxsz"); //取消锁定
            qxsz.Execute += (func, args) =>
            {
                
            };

            Chromium.WebBrowser.JSFunction jcdj = main.AddFunction("jcdj"); //解冻

            jcdj.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Both jcdj and gsdj are gated by the djhy flag.
                    if (!global.static_perMisson.djhy)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }
                    else
                    {
                        try
                        {
                            Frm_Edit_From_Ka frm = new Frm_Edit_From_Ka();
                            frm.ShowDialog();
                            string txtKaqu = frm.GetKa();
                            if (txtKaqu == "")
                            {
                                return;
                            }

                            DataSet data = global.static_perMisson.acceptphone ? global.sqlhelp.query("select * from t_set_kaika where 卡号='" + SqlEscape(txtKaqu) + "'" + " or 手机= '" + SqlEscape(txtKaqu) + "'", true, true) :
                                global.sqlhelp.query("select * from t_set_kaika where 卡号 =" + "'" + SqlEscape(txtKaqu) + "'", true, true);
                            int rowcount = data.Tables[0].Rows.Count;
                            if (rowcount == 0)
                            {
                                MetroMessageBox.Show(this, "信息不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (rowcount > 1)
                            {
                                MetroMessageBox.Show(this, "此条信息有多个数据，请按卡号查询！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // Frm_Freezing_thawing handles both directions. 解冻 here and 冻结 in gsdj
                            // select the mode, and the lookup before it is identical.
                            Frm_Freezing_thawing frm2 = new Frm_Freezing_thawing("解冻", data);
                            frm2.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            MetroMessageBox.Show(this, ex.Message);
                        }
                    }
                });
            };

                Chromium.WebBrowser.JSFunction gsdj = main.AddFunction("gsdj"); //挂失冻结

                gsdj.Execute += (func, args) =>
                {
                    this.RequireUIThread(() =>
                    {
                        Class.SetPerMission.GetPerMission(global.static_userid);
                        if (!global.static_perMisson.djhy)
                        {
                            MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                        }else{
                        try
                        {
                            Frm_Edit_From_Ka frm = new Frm_Edit_From_Ka();
                            frm.ShowDialog();
                            string txtKaqu = frm.GetKa();
                            if (txtKaqu == "")
                            {
                                return;
                            }

                            DataSet data = global.static_perMisson.acceptphone ? global.sqlhelp.query("select * from t_set_kaika where 卡号='" + SqlEscape(txtKaqu) + "'" + " or 手机= '" + SqlEscape(txtKaqu) + "'", true, true) :
                                global.sqlhelp.query("select * from t_set_kaika where 卡号 =" + "'" + SqlEscape(txtKaqu) + "'", true, true);
                            int rowcount = data.Tables[0].Rows.Count;
                            if (rowcount == 0)
                            {
                                MetroMessageBox.Show(this, "信息不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            if (rowcount > 1)
                            {
                                MetroMessageBox.Show(this, "此条信息有多个数据，请按卡号查询！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }


                            Frm_Freezing_thawing frm2 = new Frm_Freezing_thawing("冻结", data);
                            frm2.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            MetroMessageBox.Show(this, ex.Message);
                        }
                        }
                        
                    });
                };


            Chromium.WebBrowser.JSFunction splb = main.AddFunction("splb"); //商品列表

            splb.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Frm_Shop_Goods_List takes a mode string: 商品列表 here and 礼品维护 in lpwh. Neither
                    // entry point checks a permission.
                    Frm_Shop_Goods_List frm = new Frm_Shop_Goods_List("商品列表");
                    frm.ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction spdr = main.AddFunction("spdr"); //商品导入

            spdr.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.spdr)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                       
                        Frm_Product_Impport frm = new Frm_Product_Impport();                     
                        frm.ShowDialog();
                    }
                });
            };

            Chromium.WebBrowser.JSFunction spewm = main.AddFunction("spewm"); //商品扫描枪批量录入

            spewm.Execute += (func, args) =>
            {
                // This handler does not switch to the UI thread and opens no form. It only posts a
                // toast to the page saying the module is not yet enabled.
                this.ExecuteJavascript("sendToastMessage('此模块尚未开通！')");
            };

            Chromium.WebBrowser.JSFunction spkc = main.AddFunction("spkc"); //商品库存

            spkc.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Stock view opens without a check. kcbz opens the same form with the 库存不足
                    // filter string.
                    Frm_Product_Stock frm = new Frm_Product_Stock();                     
                    frm.ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction sprk = main.AddFunction("sprk");  //商品入库

            sprk.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Stock in, stock out, stocktaking and transfer each have their own flag:
                    // rkpd, ckpd, pandianpd and diaobopd.
                    if (!global.static_perMisson.rkpd)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                       
                        Frm_Product_InHouse frm = new Frm_Product_InHouse();                     
                        frm.ShowDialog();
                    }           
                });
            };

            Chromium.WebBrowser.JSFunction spck = main.AddFunction("spck");  //商品出库

            spck.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.ckpd)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        Frm_Product_OutHouse frm = new Frm_Product_OutHouse();                     
                        frm.ShowDialog();
                    }
                   
                });
            };

            Chromium.WebBrowser.JSFunction sppd = main.AddFunction("sppd");  //商品盘点

            sppd.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.pandianpd)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                     
                       Frm_Product_Inventory frm = new Frm_Product_Inventory();                     
                       frm.ShowDialog();
                    }
                    
                });
            };

            Chromium.WebBrowser.JSFunction spdb = main.AddFunction("spdb");  //商品调拨

            spdb.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.diaobopd)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                       Frm_product_allocation frm = new Frm_product_allocation();                     
                       frm.ShowDialog();
                    }

                });
            };

            Chromium.WebBrowser.JSFunction ckmx = main.AddFunction("ckmx");  //查看明细

            ckmx.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Product detail view opens directly without a permission check.
                    Frm_Product_Details frm = new Frm_Product_Details();                     
                    frm.ShowDialog();
                });
            };
            
            Chromium.WebBrowser.JSFunction czxfhz = main.AddFunction("czxfhz");  //充值消费汇总

            czxfhz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Only the recharge and consumption summary is gated here, by czmxhz. The
                    // report and trend functions from rbyb to dysz open without any check.
                    if (!global.static_perMisson.czmxhz)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new 报表查询.充值消费汇总.Frm_CzXf().ShowDialog();
                    }
                    
                   
                });
            };

            Chromium.WebBrowser.JSFunction rbyb = main.AddFunction("rbyb");  //日报月报

            rbyb.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Daily and monthly reports open directly. Like the other report forms, it is
                    // modal, so the page call returns only when the form closes.
                    new 报表查询.日报月报.Frm_Daily_newspaper().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction xszl = main.AddFunction("xszl");  //销售汇总

            xszl.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 报表查询.销售汇总.Frm_Sales_Summary().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction xsmx = main.AddFunction("xsmx");  //销售明细

            xsmx.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 报表查询.销售明细.Frm_Sales_Detailed().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction xsdj = main.AddFunction("xsdj");  //销售单据

            xsdj.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 报表查询.销售单据.Frm_Sales_Bills("销售单据", "").ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction xszs = main.AddFunction("xszs");  //销售走势

            xszs.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // The three trend forms under 店铺分析 open without a mode string here. kkrs opens
                    // Frm_Open_trend with 开卡人数.
                    new 店铺分析.销售走势.Frm_Sales_trend().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction czzs = main.AddFunction("czzs");  //充值走势

            czzs.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 店铺分析.充值走势.Frm_Recharge().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction khzs = main.AddFunction("khzs");  //客户走势

            khzs.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 店铺分析.开户走势.Frm_Open_trend().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction dysz = main.AddFunction("dysz");  //打印设置

            dysz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 系统设置.打印设置.Frm_print().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction hylx = main.AddFunction("hylx");  //会员类型

            hylx.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Member types can be edited only with the edithy flag.
                    if (!global.static_perMisson.edithy)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                       new Frm_HuiYuanLeiXing().ShowDialog();
                    }
                });
            };

            Chromium.WebBrowser.JSFunction czymd = main.AddFunction("czymd");  //重置用户名

            czymd.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // czymd opens Frm_Set_Login without a check. changeUsername opens the same
                    // form but requires editma, the flag also used by xgmm.
                    Frm_Set_Login frm = new Frm_Set_Login();                       
                    frm.ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction xgmm = main.AddFunction("xgmm");  //修改密码

            xgmm.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.editma)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                       Frm_ChangePass frm = new Frm_ChangePass();                       
                       frm.ShowDialog();
                    }                    
                });
            };
            
            Chromium.WebBrowser.JSFunction tcmx = main.AddFunction("tcmx");  //提成明细

            tcmx.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 报表查询.提成明细.Frm_Percentage_Mingxi().ShowDialog();
                });
            };
            
            
            Chromium.WebBrowser.JSFunction sjkbf = main.AddFunction("sjkbf"); //数据备份
            sjkbf.Execute += (func, args) =>
            {

                this.RequireUIThread(
                   () =>
                   {
                       // The backup folder starts empty and is set only when the user confirms the
                       // folder dialog. Cancelling writes nothing.
                       string _filePath = string.Empty;

                       
                       FolderBrowserDialog fbd = new FolderBrowserDialog();
                       if (fbd.ShowDialog() == DialogResult.OK)
                       {
                           _filePath = fbd.SelectedPath;
                           // A trailing backslash is added when missing so the file name joins
                           // correctly; for example C:\bak becomes C:\bak\.
                           if (_filePath.Substring(_filePath.Length - 1) != @"\")
                               _filePath += @"\";
                           try
                           {
                               // The file name is the long date string plus hour, minute and
                               // second without zero padding, then 数据备份.bak; for example 9:05:07
                               // appends 957. BACKUP DATABASE is executed by SQL Server, so the
                               // folder is resolved on the database server's machine and must be
                               // writable by that server. Only the folder part passes through
                               // SqlEscape.
                               global.sqlhelp.update("BACKUP DATABASE huiyuansoft_Data TO DISK = '" + SqlEscape(_filePath) + DateTime.Now.ToLongDateString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + "数据备份.bak" + "' ",
                                   true, "手动备份数据库文件到:" + _filePath, true);
                               MetroMessageBox.Show(this, "备份成功");
                           }
                           catch (Exception ex)
                           {
                               MetroMessageBox.Show(this, ex.Message);
                           }
                           
                       }
                    
                   });
            };

            Chromium.WebBrowser.JSFunction jcgx = main.AddFunction("jcgx");  //检查更新
            jcgx.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Downloads the update list to NewUpdList.xml relative to the current
                    // directory. Any result other than ok is shown as an error toast, wrapped by
                    // JsString so quotes in the message cannot break the script.
                    string down_re = UpdateCls.DownLoadFile(UpdateUrl(), "NewUpdList.xml");
                    if (down_re != "ok")
                    {
                        this.ExecuteJavascript("sendToastMessage(" + JsString("Err:" + down_re) + ")");
                    }
                    else
                    {
                        // The local and downloaded lists are compared as the strings getLocalXml
                        // returns. Any difference counts as an available update, not only a higher
                        // version.
                        string local_xml = UpdateCls.getLocalXml("updlist.xml");
                        string web_xml = UpdateCls.getLocalXml("NewUpdlist.xml");
                        if (local_xml != web_xml)
                        {
                            // While a timed backup runs, nothing happens and no message is shown.
                            // Otherwise update.exe is started, Close runs FrmMain_FormClosed, and
                            // Environment.Exit(0) then ends the process.
                            if (!isInBackUp)
                            {
                                Process.Start(System.Environment.CurrentDirectory + "\\update.exe");
                                this.Close();
                                Application.ExitThread();
                                Environment.Exit(0);
                            }
                        }
                        else
                        {
                            this.ExecuteJavascript("sendToastMessage('您的版本为最新')");
                        }
                    }
                });
            };

            Chromium.WebBrowser.JSFunction scsj = main.AddFunction("scsj");  //删除数据
            scsj.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Full data reset requires the delall flag, a correct password and a second
                    // confirmation.
                    if (!global.static_perMisson.delall)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }
                    else
                    {
                        // The current user must re-enter a password. Cancel returns before any
                        // query is made.
                        Frm_Check_pass f = new Frm_Check_pass();
                        System.Windows.Forms.DialogResult dr = f.ShowDialog();
                        try
                        {
                            if (dr == System.Windows.Forms.DialogResult.Cancel)
                                return;
                            else
                            {
                                string _pass = f.getPassword();
                                // Trade.Query binds @p0 and @p1 to the trailing arguments in
                                // order. No matching row for the current user name and entered
                                // password means the password is wrong.
                                DataTable data = Trade.Query("select * from t_set_login where 姓名=@p0 and 密码=@p1", global.Static_UserName, _pass);
                                if (data.Rows.Count <= 0)
                                {
                                    MetroFramework.MetroMessageBox.Show(this, "密码错误", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                else
                                {
                                    // Any answer other than Yes leaves the data untouched.
                                    dr = MetroFramework.MetroMessageBox.Show(this, "此操作会造成数据丢失，您确定需要执行此操作?", "系统询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (dr == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        // Each truncate is a separate update call, in the order
                                        // listed. If one fails, the catch shows the error, and
                                        // tables truncated before it stay empty.
                                        global.sqlhelp.update("truncate table t_pos_outin", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_Bill", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_ComSetting", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_dianpuSetting", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_HuiYuanLeixing_Setting", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_kaika", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_login", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_product_outin", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_shop_list", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_shop_type", true, "", true);
                                        global.sqlhelp.update("truncate table sqllog", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_staff", true, "", true);
                                        global.sqlhelp.update("truncate table t_set_cika", true, "", true);
                                        // After the wipe, default rows are inserted: a company, a
                                        // shop name, an admin login with employee number 10000 and
                                        // an empty password, a default product category and a
                                        // default member type. The message below tells the user
                                        // these login details.
                                        global.sqlhelp.update("insert into t_set_ComSetting (company) values('您的公司')", true, "", true);
                                        global.sqlhelp.update("insert into t_set_login (员工号,姓名,归属店,密码) values('10000','admin','您的公司','')", true, "", true);
                                        global.sqlhelp.update("insert into t_set_dianpuSetting (店名) values('您的公司')", true, "", true);
                                        global.sqlhelp.update("insert into t_set_shop_type (分类) values('默认商品')", true, "", true);
                                        global.sqlhelp.update("insert into t_set_HuiYuanLeixing_Setting(会员卡类型,有效期长度,有效期单位,打折比例,积分比例) values('默认会员','10','3','100','0')", true, "初始化数据", true);
                                        MetroFramework.MetroMessageBox.Show(this, "初始化完成，软件将自动关闭，默认用户名为admin,密码为空", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        // Environment.Exit ends the process right after the
                                        // message, so the next start works from the reset data.
                                        Environment.Exit(0);

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MetroFramework.MetroMessageBox.Show(this, ex.Message);
                        }
                    }
                });

            };
            
            Chromium.WebBrowser.JSFunction fkts = main.AddFunction("fkts");  //反馈投诉
            fkts.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 关于帮助.反馈投诉.Frm_Imfo_Feedback().ShowDialog();
                });
            };
            Chromium.WebBrowser.JSFunction gywm = main.AddFunction("gywm");  //关于我们
            gywm.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 关于帮助.关于我们.Frm_Inmo_Abont().ShowDialog();
                });
            };



            Chromium.WebBrowser.JSFunction ycxz = main.AddFunction("ycxz");  //远程协助
            ycxz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 关于帮助.远程协助.Frm_Remotely().ShowDialog();
                  
                });
            };
            Chromium.WebBrowser.JSFunction czxt = main.AddFunction("czxt");  //开店加盟
            czxt.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 关于帮助.开店加盟.Frm_Imfo_Join().ShowDialog();
                });
            };
            Chromium.WebBrowser.JSFunction lxkf = main.AddFunction("lxkf");  //联系客服
            lxkf.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 关于帮助.联系客服.Frm_Info_service().ShowDialog();
                });
            };
            Chromium.WebBrowser.JSFunction lpwh = main.AddFunction("lpwh");  //礼品维护
            lpwh.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new Frm_Shop_Goods_List("礼品维护").ShowDialog();
                });
            };
            Chromium.WebBrowser.JSFunction jfdh = main.AddFunction("jfdh");  //积分兑换
            jfdh.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.dhjf)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        Frm_Comm_List pointsFrm = new Frm_Comm_List();
                        pointsFrm.ShowDialog();
                    }
                    
                });
            };
            Chromium.WebBrowser.JSFunction jfdhjl = main.AddFunction("jfdhjl");  //积分兑换记录
            jfdhjl.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 营销管理.积分兑换记录.Frm_Redeem_recording().ShowDialog();
                 
                });
            };
            Chromium.WebBrowser.JSFunction yggl = main.AddFunction("yggl");  //员工管理
            yggl.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 系统设置.员工管理.Frm_staff().ShowDialog();
                });
            };
            Chromium.WebBrowser.JSFunction jfsz = main.AddFunction("jfsz");  //积分设置
            jfsz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.jfsz)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new 营销管理.积分设置.frm_jfsz().ShowDialog();
                    }
                   
                });
            };
            Chromium.WebBrowser.JSFunction kskc = main.AddFunction("kskc");  //快速扣次
            kskc.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.kskc)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new Frm_kskouci().ShowDialog();
                    }
                    
                });
            };
            Chromium.WebBrowser.JSFunction hyxc = main.AddFunction("hyxc");  //会员续次
            hyxc.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.hyxc)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }else{
                        new Frm_Count().ShowDialog();
                    }
                    
                });
            };
            Chromium.WebBrowser.JSFunction jfql = main.AddFunction("jfql");  //积分清零
            jfql.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    // Clearing member points needs the qljf flag, a correct password and a Yes
                    // confirmation.
                    if (!global.static_perMisson.qljf)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }
                    else
                    {
                        Frm_Check_pass f = new Frm_Check_pass();
                        System.Windows.Forms.DialogResult dr = f.ShowDialog();
                        // Cancelling the password dialog returns before any query.
                        if (dr == System.Windows.Forms.DialogResult.Cancel)
                            return;
                        string _pass = f.getPassword();
                        try
                        {
                            // The same parameterised password check as the data reset, against
                            // t_set_login for global.Static_UserName.
                            DataTable data = Trade.Query("select * from t_set_login where 姓名=@p0 and 密码=@p1", global.Static_UserName, _pass);
                            if (data.Rows.Count <= 0)
                            {
                                MetroFramework.MetroMessageBox.Show(this, "密码错误", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                dr = MetroFramework.MetroMessageBox.Show(this, "此操作会造成会员积分清零，您确定需要执行此操作?", "系统询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dr == System.Windows.Forms.DialogResult.Yes)
                                {

                                    // Reads every member row. An empty table shows 暂无会员信息 and
                                    // writes nothing.
                                    DataSet kaikaSet = global.sqlhelp.query("select * from t_Set_kaika", true, true);
                                    if (kaikaSet.Tables[0].Rows.Count > 0)
                                    {

                                        foreach (DataRow item in kaikaSet.Tables[0].Rows)
                                        {
                                            // The command list is rebuilt for each member and
                                            // submitted on its own. If one member fails, its
                                            // message is shown and the loop stops, while members
                                            // submitted before it stay cleared.
                                            List<KeyValuePair<string, SqlParameter[]>> sqllis = new List<KeyValuePair<string, SqlParameter[]>>();
                                            string _hy_id = item["id"].ToString();
                                            try
                                            {
                                                // The order number is jfql followed by
                                                // yyyyMMddHHmmssffff, eighteen digits of the current
                                                // time down to ten-thousandths of a second.
                                                string _order = "jfql" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                                                // The ledger row in t_pos_outin records the clearing
                                                // with every payment column set to 0.00 and jifeng
                                                // set to the negated balance; a balance of 120 is
                                                // stored as -120 through @p7. Parameters @p0 to @p7
                                                // bind in order to id, shop, operator, card number,
                                                // name, member type, order number and the negated
                                                // balance.
                                                sqllis.Add(Trade.Cmd("insert into t_pos_outin (userid,shopname,usertype,cardNo,c_name,c_ka_type,c_change_type,c_beizhu,n_pay_cash,n_pay_card,n_pay_bank,n_pay_wx,n_pay_zfb,n_pay_qt,n_pay_should,n_pay_shiji,n_sale_bill,jifeng) values("
                                                    + "@p0,@p1,@p2,@p3,@p4,@p5,'"
                                                    + "积分清零" + "','" + "积分批量清零操作" + "','0.00','0.00','0.00','0.00','0.00','0.00','0.00','0.00',"
                                                    + "@p6,@p7)", _hy_id, item["店名"].ToString(), global.Static_UserName, item["卡号"].ToString(),
                                                    item["姓名"].ToString(), item["会员类型"].ToString(), _order, "-" + item["积分余额"]));

                                                // The balance update follows the ledger insert in
                                                // the same list. The id comes from the row just read
                                                // and is concatenated directly.
                                                sqllis.Add(Trade.Cmd("update t_set_kaika set 积分余额=0 where id = " + _hy_id));
                                                // openTransWithPar receives both commands together,
                                                // with a log message naming the member id.
                                                global.sqlhelp.openTransWithPar(sqllis, "修改ID为:" + _hy_id + "的积分余额为0");
                                            }
                                            catch (Exception ex)
                                            {
                                                MetroFramework.MetroMessageBox.Show(this, ex.Message);
                                                return;
                                            }
                                        }

                                        // The success message appears only when the loop finishes
                                        // without an exception.
                                        MetroFramework.MetroMessageBox.Show(this, "会员积分清零成功！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {

                                        MetroFramework.MetroMessageBox.Show(this, "暂无会员信息", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MetroFramework.MetroMessageBox.Show(this, ex.Message);
                        }
                    }

                });
            };
            Chromium.WebBrowser.JSFunction xgjf = main.AddFunction("xgjf");  //修改积分

            xgjf.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Point editing has no permission check here. The card lookup is the same as
                    // in the other member actions.
                    try
                    {
                        Frm_Edit_From_Ka frm = new Frm_Edit_From_Ka();
                        frm.ShowDialog();
                        string txtKaqu = frm.GetKa();
                        if (txtKaqu.Length == 0)
                        {
                            return;
                        }
                        DataSet data = global.static_perMisson.acceptphone ? global.sqlhelp.query("select * from t_set_kaika where 卡号='" + SqlEscape(txtKaqu) + "'" + " or 手机= '" + SqlEscape(txtKaqu) + "'", true, true) :
                            global.sqlhelp.query("select * from t_set_kaika where 卡号 =" + "'" + SqlEscape(txtKaqu) + "'", true, true);
                        int rowcount = data.Tables[0].Rows.Count;
                        if (rowcount == 0)
                        {
                            MetroMessageBox.Show(this, "信息不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (rowcount > 1)
                        {
                            MetroMessageBox.Show(this, "此条信息有多个数据，请按卡号查询！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        string _ka_card = data.Tables[0].Rows[0]["卡号"].ToString();
                        string _user_name = data.Tables[0].Rows[0]["姓名"].ToString();
                        // The point balance is parsed as double, so a blank or non-numeric 积分余额
                        // throws and the catch below shows the error.
                        double _jf_number = double.Parse(data.Tables[0].Rows[0]["积分余额"].ToString());
                        string _trade_pass = data.Tables[0].Rows[0]["交易密码"].ToString();
                        // The form receives the card number, name, current points, trading
                        // password and the full member row.
                        营销管理.修改积分.Frm_Modify_points modify_Points = new 营销管理.修改积分.Frm_Modify_points(_ka_card, _user_name, _jf_number, _trade_pass, data.Tables[0].Rows[0]);
                        modify_Points.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        MetroMessageBox.Show(this, ex.Message);
                    }
                });
                
            };

            Chromium.WebBrowser.JSFunction czrz = main.AddFunction("czrz");  //操作日志
            czrz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    new 关于帮助.操作日志.Frm_do_log().ShowDialog();
                });
            };



            Chromium.WebBrowser.JSFunction shouye = main.AddFunction("shouye");  //回到首页

            shouye.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    
                    // Refreshes the dashboard by starting eight independent BackgroundWorker jobs.
                    // They run concurrently, and each pushes its own figure to the page when its
                    // query finishes, in no fixed order.
                    getWorker(() =>
                    {
                        getTodayKaikaCount();
                    });
                    getWorker(() =>
                    {
                        getTodayMoney();
                    });
                    getWorker(() =>
                    {
                        GetinventoryNumber();
                    });
                    getWorker(() =>
                    {
                        GetBirthdayNumber();
                    });
                    getWorker(() =>
                    {
                        getProductBySale();
                    });
                    getWorker(() =>
                    {
                        getPersonByPay();
                    });
                    getWorker(() =>
                    {
                         getMoneyByChongzhi();
                    });
                    getWorker(() =>
                    {
                        getuserAndCompany();
                    });


                });
            };

            Chromium.WebBrowser.JSFunction srtx = main.AddFunction("srtx");  //生日提醒

            srtx.Execute += (func, args) =>
            {

                this.RequireUIThread(() =>
                {
                   // The member list opens in birthday-reminder mode and blocks until it is
                   // closed. Afterwards six dashboard figures are refreshed, leaving out the
                   // low-stock count and the user and shop names that shouye also refreshes.
                   new 会员管理系统.会员管理.会员列表.Frm_huiyuan_manage("生日提醒").ShowDialog();
                   getWorker(() =>
                   {
                       getTodayKaikaCount();
                   });
                   getWorker(() =>
                   {
                       getTodayMoney();
                   });

                   getWorker(() =>
                   {
                       GetBirthdayNumber();
                   });
                   getWorker(() =>
                   {
                       getProductBySale();
                   });
                   getWorker(() =>
                   {
                       getPersonByPay();
                   });
                   getWorker(() =>
                   {
                       getMoneyByChongzhi();
                   });
                });
            }; 
            Chromium.WebBrowser.JSFunction kcbz = main.AddFunction("kcbz");  //库存不足

            kcbz.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // The 库存不足 string opens the stock form in its low-stock mode. This matches the
                    // count that GetinventoryNumber sends to the page.
                    new Frm_Product_Stock("库存不足").ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction kkrs = main.AddFunction("kkrs");  //开户人数

            kkrs.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // The account-opening trend form opens in 开卡人数 mode, matching the daily count
                    // from getTodayKaikaCount.
                    new 店铺分析.开户走势.Frm_Open_trend("开卡人数").ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction jrsf = main.AddFunction("jrsf");  //今日收入

            jrsf.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    // Today's income opens the shift handover form, the same one opened by jb.
                    new 日常业务.Frm_Handover().ShowDialog();
                });
            };

            Chromium.WebBrowser.JSFunction dxdl = main.AddFunction("dxdl");  //短信登录

            dxdl.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Frm_duanxin_login frm = new Frm_duanxin_login();

                    frm.ShowDialog();

                });
            };

            Chromium.WebBrowser.JSFunction changeDp = main.AddFunction("changeDp");  //更换店铺
            changeDp.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.xiugaidianpu)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }
                    else
                    {
                        // Opened modeless with argument 2, unlike the modal Frm_xtsz() in xtsz, so
                        // this handler returns at once.
                        new Frm_xtsz(2).Show();
                    }
                });

            };

            Chromium.WebBrowser.JSFunction changeUsername = main.AddFunction("changeUsername");  //更换用户
            changeUsername.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    Class.SetPerMission.GetPerMission(global.static_userid);
                    if (!global.static_perMisson.editma)
                    {
                        MetroMessageBox.Show(this, "您没有权限操作此模块，请向管理员申请！");
                    }
                    else
                    {
                        new Frm_Set_Login().ShowDialog();
                    }
                });

            };

            Chromium.WebBrowser.JSFunction LoginOut = main.AddFunction("LoginOut");  //退出系统

            LoginOut.Execute += (func, args) =>
            {
                this.RequireUIThread(() =>
                {
                    try
                    {
                        // The main window is hidden while a fresh login dialog runs modally with a
                        // null argument. After it closes, the window is enabled and closed.
                        // Closing goes through FrmMain_FormClosed, which ends the application
                        // unless another FrmMain is open or a backup is running.
                        this.Hide();
                        FrmLogin frm = new FrmLogin(null);
                        frm.ShowDialog();
                        this.Enabled = true;
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        MetroMessageBox.Show(this, ex.Message);
                    }
                });



            };


            #endregion

            // MaterialSkinManager.Instance is a shared singleton. This light theme and blue-grey
            // and orange colour scheme are set on that shared manager, not on this form alone.
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.Theme = MaterialSkinManager.Themes.LIGHT;
            materialSkinManager.ColorScheme = new ColorScheme(Primary.BlueGrey800, Primary.BlueGrey900, Primary.BlueGrey500, Accent.Orange100, TextShade.WHITE);


        }

        /// <summary>
        /// Reads the update-list URL from the url key of the update ini section through SetIni, and
        /// falls back to the built-in address when the key is absent.
        /// </summary>
        private static string UpdateUrl()
        {
            return SetIni.ReadString("update", "url", "http://www.member-portal.example/update/updlist.xml");
        }

        // 改变背景
        public void changeBj(string bj)
        {
            // JsString turns bj into a quoted, escaped JavaScript literal, so a file name with
            // quotes or backslashes reaches sendchangeBj as one argument.
            this.ExecuteJavascript("sendchangeBj(" + JsString(bj) + ")");

            
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles every single quote so the value can sit inside a '...' SQL literal; for
            // example it's becomes it''s. null is returned as null, and no other character is
            // changed.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成 JavaScript 字符串字面量
        /// </summary>
        private static string JsString(string value)
        {
            // Serialising a string to JSON gives a double-quoted literal with quotes, backslashes
            // and control characters escaped, which JavaScript accepts as a string. A null value
            // is sent as the empty literal "".
            return JsonConvert.SerializeObject(value ?? string.Empty);
        }

        //线程
        private void getWorker(Action action)
        {
            // Runs the action on a thread-pool thread through a new BackgroundWorker and returns
            // at once. The completion handler checks e.Error but takes no action, so an exception
            // escaping the action has no visible effect. The dashboard methods passed in catch
            // their own exceptions.
            BackgroundWorker backWorker = new BackgroundWorker();
            backWorker.DoWork += (object sender, DoWorkEventArgs e) =>
            {
                action.Invoke();
            };
            backWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
            {
                if (e.Error != null)
                {
                }
            };
            backWorker.RunWorkerAsync();
        }


        #region 商品销售页
        ///<summary>
        ///今日开户人数
        /// </summary>
        private void getTodayKaikaCount()
        { //查询会员数据
            try
            {
                // DateDiff(dd, 开卡时间, getdate()) = 0 keeps cards whose opening date is the database
                // server's current calendar day, so a card opened late the previous evening is not
                // counted.
                string query = "select count(id) as [numCount] FROM t_set_kaika where  DateDiff(dd,开卡时间,getdate())=0 ";
                DataSet ds = global.sqlhelp.query(query, true, true);

                // count returns exactly one row, so Rows[0] exists even when no card was opened
                // today, and the digits are placed in single quotes without JsString.
                this.ExecuteJavascript("sendTodayKaikaCount('" + ds.Tables[0].Rows[0]["numCount"].ToString() + "')");
            }
            catch (Exception ex)
            {
                MetroFramework.MetroMessageBox.Show(this, ex.Message);
            }
        }

        ///<summary>
        ///商品销量排行
        /// </summary>
        private void getProductBySale()
        { //查询会员数据
            try
            {
                // Takes the top 10 products by total 出库数量 over 商品销售 rows. Grouping is by code,
                // shop and name, so one product sold in two shops appears as two entries.
                string query = "SELECT top 10 店名,编号,名称,SUM(出库数量) as 销量    from t_set_product_outin where 操作类型 = '商品销售'  GROUP BY 编号, 店名,名称 order by 销量 desc ";

                DataSet ds = global.sqlhelp.query(query, true, true);
                List<string> names = new List<string>();
                List<string> datas = new List<string>();
                foreach (System.Data.DataRow item in ds.Tables[0].Rows)
                {
                    names.Add(item["名称"].ToString());
                    // Quantities are parsed as double and rounded to whole numbers by the 0
                    // format; for example 3.6 becomes 4.
                    datas.Add(double.Parse(item["销量"].ToString()).ToString("0"));
                }
                // Names and values go to the page as one string: names joined by commas, then |||,
                // then values in the same order. For example, products A and B with sales 12 and 4
                // give A,B|||12,4.
                this.ExecuteJavascript("sendProductBySale(" + JsString(String.Join(",", names.ToArray()) + "|||" + String.Join(",", datas.ToArray())) + ")");
            }
            catch (Exception exc)
            {
                MetroFramework.MetroMessageBox.Show(this, exc.Message);
            }
        }
        ///<summary>
        ///会员充值排行榜
        /// </summary>
        private void getPersonByPay()
        { //查询会员数据
            try
            {
                // Sums n_pay_shiji, cast to decimal, over 开户收费 and 充值收费 rows per userid and name,
                // and keeps the ten largest totals in the same names|||values format.
                string query = "SELECT top 10 userid,c_name,SUM(cast(n_pay_shiji as decimal)) as 充值    from t_pos_outin where (c_change_type = '开户收费' or c_change_type = '充值收费') GROUP BY userid,c_name order by 充值 desc ";

                DataSet ds = global.sqlhelp.query(query, true, true);
                List<string> names = new List<string>();
                List<string> datas = new List<string>();
                foreach (System.Data.DataRow item in ds.Tables[0].Rows)
                {
                    names.Add(item["c_name"].ToString());
                    datas.Add(double.Parse(item["充值"].ToString()).ToString("0"));
                }
                this.ExecuteJavascript("sendPersonByPay(" + JsString(String.Join(",", names.ToArray()) + "|||" + String.Join(",", datas.ToArray())) + ")");
            }
            catch (Exception exc)
            {
                MetroFramework.MetroMessageBox.Show(this, exc.Message);
            }
        }
        ///<summary>
        ///充值走势
        /// </summary>
        private void getMoneyByChongzhi()
        { //查询会员数据
            try
            {
                // Groups opening and recharge income by day using CONVERT style 23, which yields
                // yyyy-mm-dd text. It keeps the ten most recent days newest first, so the page
                // receives dates in descending order.
                string query = "select top 10 CONVERT(varchar(100), t_time, 23) AS [date],SUM(CAST(n_pay_shiji AS float)) AS num,count(id) as [numCount] FROM t_pos_outin  where c_change_type='开户收费' or  c_change_type='充值收费' GROUP BY  CONVERT(varchar(100), t_time, 23)  order by CONVERT(varchar(100), t_time, 23) desc";

                DataSet ds = global.sqlhelp.query(query, true, true);
                List<string> names = new List<string>();
                List<string> datas = new List<string>();
                foreach (System.Data.DataRow item in ds.Tables[0].Rows)
                {
                    names.Add(item["date"].ToString());
                    // Daily sums are rounded to whole currency units before sending, so 99.5
                    // becomes 100 under the 0 format's rounding away from zero.
                    datas.Add(double.Parse(item["num"].ToString()).ToString("0"));
                }
                this.ExecuteJavascript("sendMoneyByChongzhi(" + JsString(String.Join(",", names.ToArray()) + "|||" + String.Join(",", datas.ToArray())) + ")");
            }
            catch (Exception exc)
            {
                MetroFramework.MetroMessageBox.Show(this, exc.Message);
            }
        }
        ///<summary>
        /// 生日提醒人数
        /// </summary>
        private void GetBirthdayNumber()
        { //查询会员数据
            try
            {
                // A member counts when this year's birthday, or next year's, falls between now and
                // five days from now. The second term covers the year boundary, so late in
                // December a birthday in the first days of January is still counted. getdate()
                // carries the current time, so a birthday falling today that is stored without a
                // time lies before now and is not in the range.
                string query = @"select count(id) as NumberOfOrders from t_set_kaika  where  ( dateadd(year,year(getdate())-year(生日),生日) between getdate() and dateadd(day,5,getdate()) OR dateadd(year,year(getdate())-year(生日)+1,生日) between getdate() and dateadd(day,5,getdate()))";

                DataSet ds = global.sqlhelp.query(query, true, true);

                // The count is parsed back to int before it is sent to the page as a quoted digit
                // string.
                int count = int.Parse(ds.Tables[0].Rows[0]["NumberOfOrders"].ToString());
                this.ExecuteJavascript("senBirthdayNumber('" + count + "')");


            }
            catch (Exception exc)
            {
                MetroFramework.MetroMessageBox.Show(this, exc.Message);
            }
        }
        ///<summary>
        /// 库存不足商品个数
        /// </summary>
        private void GetinventoryNumber()
        {
            // Runs under global.locker so that other code taking the same lock cannot use the
            // shared connection while the temporary tables are built and read.
            lock (global.locker)
            {                
                // The shared SqlHelp.conn is closed first if it is open. The update and query
                // calls below pass false flags, unlike the true flags used elsewhere. #Temp and
                // #TempRes exist only within the SQL Server session that created them, so the
                // final query sees them only if all three statements run on the same session.
                if (SqlHelp.conn != null)
                {
                    if (SqlHelp.conn.State != ConnectionState.Closed)
                        SqlHelp.conn.Close();
                }
                // Copies every stock movement except rows whose 单位 is 次 into #Temp.
                string sql = "select * into #Temp from t_set_product_outin where 单位 !='次'";
                try
                {
                    global.sqlhelp.update(sql, false, "", false);
                    // Stock per code and shop is total 入库数量 minus total 出库数量; for example 50 in
                    // and 42 out gives 8. identity adds a running ID to the result table.
                    sql = "SELECT 店名,编号,SUM(入库数量) - SUM(出库数量) as 库存,identity(int,1,1) AS ID into #TempRes  from #Temp GROUP BY 编号, 店名 order by 库存 desc ";

                    global.sqlhelp.update(sql, false, "", false);
                    // A code counts as low when its computed stock is below 库存下限 in
                    // t_set_shop_list, and codes missing from that list are skipped. The 库存下限
                    // lookup is a scalar subquery, so two list rows with the same code raise an
                    // error that the catch below shows.
                    string query = @"select #TempRes.编号 from #TempRes where #TempRes.编号 in (select t_set_shop_list.编号 from t_set_shop_list) and 库存 < (select 库存下限  from t_set_shop_list where  t_set_shop_list.编号=#TempRes.编号)";
                    DataSet ds = global.sqlhelp.query(query, false, false);
                    // Only the number of low codes is sent, not the codes themselves.
                    this.ExecuteJavascript("sendinventoryNumber('" + ds.Tables[0].Rows.Count.ToString() + "')");
                }
                catch (Exception exc)
                {
                    MetroFramework.MetroMessageBox.Show(this, exc.Message);
                }
            }
         

        }
        private void getuserAndCompany()
        {//查询会员数据
            try
            {
                // Loads the login row for global.static_userid and copies its 归属店 into
                // global.Static_DianPu before sending. Later reads of Static_DianPu elsewhere
                // therefore see the refreshed shop.
                DataSet dscompany = global.sqlhelp.query("select * from t_set_login where id=" + global.static_userid, true, true);
                global.Static_DianPu = dscompany.Tables[0].Rows[0]["归属店"].ToString();

                this.ExecuteJavascript("sendUserName(" + JsString(global.Static_UserName) + ")");
                this.ExecuteJavascript("sendCompany(" + JsString(global.Static_DianPu) + ")");
            }
            catch (Exception exc)
            {
                MetroFramework.MetroMessageBox.Show(this, exc.Message);
            }

        }
      /// <summary>
      /// 刷新今日收益
      /// </summary>
        private void getTodayMoney()
        { //查询会员数据
            try
            {
                // Reads today's t_pos_outin rows, compared in whole days against t_time, and
                // totals them in code rather than in SQL.
                string query = "select * from t_pos_outin";
                query += " where  DateDiff(dd,t_time,getdate())=0 ";
                DataSet ds = global.sqlhelp.query(query, true, true);
                double todaymoney = 0.00;
                foreach (System.Data.DataRow item in ds.Tables[0].Rows)
                {
                    string _type = item["c_change_type"].ToString();
                    // 开户收费, 充值收费 and 日常收支 add n_pay_shiji in full. 购物消费, 会员充次, 快速消费 and 退款退货 add
                    // n_pay_shiji minus n_pay_card. Other types, such as the 积分清零 rows written by
                    // jfql, add nothing. A purchase with n_pay_shiji 100 and n_pay_card 60 adds
                    // 40.
                    if (_type == "开户收费")
                    {
                        todaymoney += double.Parse(item["n_pay_shiji"].ToString());                       
                    }
                    else if (_type == "充值收费")
                    {
                        todaymoney += double.Parse(item["n_pay_shiji"].ToString());
                    }
                    else if ((_type == "购物消费") || (_type == "会员充次"))
                    {
                        todaymoney += (double.Parse(item["n_pay_shiji"].ToString()) - double.Parse(item["n_pay_card"].ToString()));
                    }
                    else if (_type == "日常收支")
                    {
                        todaymoney += double.Parse(item["n_pay_shiji"].ToString());
                    }
                    else if (_type == "快速消费")
                    {
                        todaymoney += (double.Parse(item["n_pay_shiji"].ToString()) - double.Parse(item["n_pay_card"].ToString()));
                    }
                    else if (_type == "退款退货")
                    {
                        todaymoney += (double.Parse(item["n_pay_shiji"].ToString()) - double.Parse(item["n_pay_card"].ToString()));
                    }

                }
                // Sent with two decimals, so 1234.5 becomes 1234.50.
                this.ExecuteJavascript("sendTodayMoney('" + todaymoney.ToString("0.00") + "')");
            }
            catch (Exception exc)
            {
                MetroFramework.MetroMessageBox.Show(this, exc.Message);
            }
        }
      /// <summary>
      /// 积分清零
      /// </summary>
      /// <param name="item"></param>
        private void changeJifengByUserId(DataRow item)
        {
            try
            {
                // Uses the same jfql order-number format as the jfql handler.
                string _order = "jfql" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // Writes one t_pos_outin ledger row for the member in item, with zero payments and
                // jifeng set to minus the current balance. Unlike the jfql handler, this method
                // does not set 积分余额 to 0 itself.
                global.sqlhelp.update("insert into t_pos_outin (userid,shopname,usertype,cardNo,c_name,c_ka_type,c_change_type,c_beizhu,n_pay_cash,n_pay_card,n_pay_bank,n_pay_wx,n_pay_zfb,n_pay_qt,n_pay_should,n_pay_shiji,n_sale_bill,jifeng) values('"
                    + item["id"] + "','" + item["店名"] + "','" + global.Static_UserName + "','" + item["卡号"] + "','" + item["姓名"] + "','" + item["会员类型"] + "','"
                    + "积分清零" + "','" + "积分批量清零操作" + "','0.00','0.00','0.00','0.00','0.00','0.00','0.00','0.00','"
                    + _order + "','-" + item["积分余额"] + "')", true, "生成积分清零单号", true);
            }
            catch (Exception exc)
            {
                // Passes the failure on to the caller instead of showing it.
                throw exc;
            }
        }
        /// <summary>
        ///  显示头像
        /// </summary>
        private void LoadHandler_OnLoadEnd(object sender, Chromium.Event.CfxOnLoadEndEventArgs e)
        {
            // 当主框架完成后调用
            if (e.Frame.IsMain)
            {
                // Reads the background file name from the image key of the background ini section.
                // The default 默认.jpg means the page keeps its own background and changeBj is not
                // called.
                string bj = SetIni.ReadString("background", "image", "默认.jpg", "utf-8", 1024);

                if (bj != "默认.jpg")
                {
                    changeBj(bj);
                }

                // Both run only after the main frame has loaded, so ImageHead and getHaveUpdate
                // exist on the page.
                ChangeHeadImage();
                jcVer();
            }


        }
        private void ChangeHeadImage()
        {
            //刷新首页台页面 传入更改后的头像
            if (global.ImageLogoArray != null)
            {
                // Base64 output uses only letters, digits, +, / and =, so it fits inside the
                // single-quoted literal without escaping. Nothing is sent when
                // global.ImageLogoArray is null.
                string b = Convert.ToBase64String(global.ImageLogoArray);//将Byte类型的数组转化为base64的string类型
                this.ExecuteJavascript("ImageHead('" + b + "')");
            }
        }
        /// <summary>
        /// 后台检查更新
        /// </summary>
        private void jcVer()
        {
            // The current directory is read before the worker starts and used for the download
            // target.
            String currpath = System.Environment.CurrentDirectory;
            BackgroundWorker backWorker = new BackgroundWorker();
            backWorker.DoWork += (object sender, DoWorkEventArgs e) =>
            {
                // The download and comparison run on a BackgroundWorker thread, so page load does
                // not wait for the update server.
                String down_re = UpdateCls.DownLoadFile(UpdateUrl(), currpath + "\\NewUpdList.xml");
                if (down_re == "ok")
                {
                    string web_xml = UpdateCls.getLocalXml(System.Environment.CurrentDirectory + "\\newupdlist.xml");
                    string local_xml = UpdateCls.getLocalXml(System.Environment.CurrentDirectory + "\\updlist.xml");
                    // Any difference between the two strings triggers the notice, and the
                    // downloaded value is placed after the message text through JsString.
                    if (web_xml != local_xml)
                        this.ExecuteJavascript("getHaveUpdate(" + JsString("有可用更新,最新版本为:" + web_xml) + ")");
                }
                else
                {
                    // A download result other than ok shows a fixed failure notice on the page and
                    // compares nothing.
                    this.ExecuteJavascript("getHaveUpdate('检测服务器更新失败!')");
                }
            };
            backWorker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs e) =>
            {
                if (e.Error != null)
                {
                }
            };
            backWorker.RunWorkerAsync();
        }
        
        #endregion


        /// <summary>
        /// 窗体加载
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            var calendar = new System.Globalization.ChineseLunisolarCalendar();           
            // The sexagenary labels come from (year - 4). When year - 4 is 40, 40 % 10 = 0 picks 甲
            // and 40 % 12 = 4 picks 辰 with the animal 龙.
            Int32 year = calendar.GetYear(DateTime.Now);           
            // The day text uses day / 10 for the prefix and day % 10 for the digit: 1 gives 初一, 15
            // gives 十五, 21 gives 廿一 and 30 gives 三十.
            Int32 day = calendar.GetDayOfMonth(DateTime.Now);
            Int32 month = calendar.GetMonth(DateTime.Now);
            // ChineseLunisolarCalendar numbers months 1 to 13 in a leap year, and GetLeapMonth
            // returns the leap month's number, or 0 when there is none. With leap = 5, month 5 is
            // the repeated fourth month: it gets the 闰 prefix and index 4, 四, and month 6 uses
            // index 5, 五. Without a leap month the index is the month itself, so index 0, 无, is
            // not reached.
            Int32 leap = calendar.GetLeapMonth(year);
            //农历标题              
            String title = String.Format("农历{0}{1}（{2}）年{3}{4}月{5}{6}"          
                , "甲乙丙丁戊己庚辛壬癸"[(year - 4) % 10], "子丑寅卯辰巳午未申酉戌亥"[(year - 4) % 12], "鼠牛虎兔龙蛇马羊猴鸡狗猪"[(year - 4) % 12]                
                , month == leap ? "闰" : "", "无正二三四五六七八九十冬腊"[leap > 0 && leap <= month ? month - 1 : month], "初十廿三"[day / 10], "十一二三四五六七八九"[day % 10]                
                );                
            // DayOfWeek.ToString() returns the English enum names, which the switch maps to
            // Chinese weekday names.
            string week = DateTime.Now.DayOfWeek.ToString();
            switch (week)            
            {                
                case "Monday":                    
                    week = "星期一"; break;
                case "Tuesday":
                    week = "星期二"; break;
                case "Wednesday":
                    week = "星期三"; break;
                case "Thursday":
                    week = "星期四"; break;
                case "Friday":
                    week = "星期五"; break;
                case "Saturday":
                    week = "星期六"; break;
                case "Sunday":
                    week = "星期日"; break;
            }
            // The lunar date and weekday are computed once at load and appended to the title set
            // from resources, so the title does not change after midnight while the window stays
            // open.
            this.Text += "  " + title + " " + week;
            // Starts the five-second backup timer only after the form has loaded. The following
            // line subscribes afterMyValueChanged to the static global.OnMyValueChanged event.
            Tim_backup.Start();
            //订阅静态事件
            global.OnMyValueChanged += new global.MyValueChanged(afterMyValueChanged);
        }

        /// <summary>
        /// 写入用户信息
        /// </summary>
        /// <param name="e"></param>
        private void afterMyValueChanged(EventArgs e)
        {
            // Re-sends the user name, shop and head image whenever global raises OnMyValueChanged,
            // so changes made in other forms reach the page without reloading it.
            this.ExecuteJavascript("sendUserName(" + JsString(global.Static_UserName) + ")");
            this.ExecuteJavascript("sendCompany(" + JsString(global.Static_DianPu) + ")");
            ChangeHeadImage();
        }


        /// <summary>
        /// 定时自动备份
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabling the timer during the tick stops a slow backup or mail send from
            // overlapping the next five-second tick. The timer is re-enabled at the end.
            Tim_backup.Enabled = false;
            // The auto_backup section is read again on every tick, so edits to the ini file take
            // effect without a restart. The default path ..\backup\ is replaced below by a backup
            // folder under the current directory.
            string backup_path = SetIni.ReadString("auto_backup", "backup_path", @"..\backup\", "utf-8", 1024);
            DateTime backup_time = Convert.ToDateTime(SetIni.ReadString("auto_backup", "backup_time", "15:00:00", "utf-8", 1024));
            Int32 backup_cycle = Int32.Parse(SetIni.ReadString("auto_backup", "backup_cycle", "0", "utf-8", 1024));
            // bool.Parse accepts True or False in any letter case, and Int32.Parse needs an
            // integer string. The defaults False and 0 satisfy both when a key is missing.
            bool isbackup = bool.Parse(SetIni.ReadString("auto_backup", "isbackup", "False", "utf-8", 1024));
            bool mail_send = bool.Parse(SetIni.ReadString("auto_backup", "mail_send", "False", "utf-8", 1024));
            string txt_mail = SetIni.ReadString("auto_backup", "txt_mail", "", "utf-8", 1024);
            string txt_pass = SetIni.ReadString("auto_backup", "txt_pass", "", "utf-8", 1024);
            string txt_sendto = SetIni.ReadString("auto_backup", "txt_sendto", "", "utf-8", 1024);
            if (isbackup)
            {
                // Convert.ToDateTime of a time-only string uses the current date, so time1 and
                // backup_time are both today's date with a time of day, and the comparison is by
                // time of day.
                DateTime time1 = Convert.ToDateTime(DateTime.Now.ToLongTimeString());
                // With backup_time 15:00:00, ticks at or before 15:00:00 set BeginBf. The first
                // tick after 15:00:00 runs one backup and clears the flag, and later ticks that
                // day do nothing. If the application starts after 15:00, no backup runs until a
                // tick at or before 15:00 arms it again.
                if (DateTime.Compare(time1, backup_time) > 0)
                {
                    if (BeginBf)
                    {
                        string _filePath = backup_path;
                        
                        // Only the exact default string is rewritten, to the backup folder under
                        // the current directory. Any other configured path is used as written.
                        if (_filePath == @"..\backup\")
                            _filePath = Environment.CurrentDirectory + "\\backup\\";

                        if (_filePath.Substring(_filePath.Length - 1) != @"\")
                            _filePath += @"\";

                        // The file name is built the same way as in the manual backup: long date,
                        // then unpadded hour, minute and second, then 数据备份.bak.
                        _filePath = _filePath + DateTime.Now.ToLongDateString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + "数据备份.bak";
                        // Set before the backup starts and cleared after success or failure, so
                        // the update check and the close handler hold back for the whole backup,
                        // including the optional mail.
                        isInBackUp = true;
                        try
                        {
                            global.sqlhelp.update("BACKUP DATABASE huiyuansoft_Data TO DISK = '" + SqlEscape(_filePath) + "'", true, "定时备份数据！", true);
                            this.ExecuteJavascript("sendToastMessage('数据备份成功！')");
                            if (mail_send)
                            {
                                // MailAddress throws for an empty or malformed txt_mail. That
                                // exception lands in the catch below and is shown as a backup
                                // failure, even though the backup file was already written.
                                MailAddress mailFrom = new MailAddress(txt_mail);
                                // The backup file path is passed to sendMail along with the
                                // configured sender, password and recipient. The returned status
                                // string is shown as a toast.
                                string State = new sendMail().Send(mailFrom, txt_sendto, "华思会员系统备份数据", "华思会员系统备份数据", _filePath, txt_mail, txt_pass);
                                this.ExecuteJavascript("sendToastMessage(" + JsString(State) + ")");


                            }
                        }
                        catch (Exception ex)
                        {
                            this.ExecuteJavascript("sendToastMessage(" + JsString("数据备份失败:" + ex.Message + "！") + ")");
                        }
                        // Both flags are reset after success or failure, so a failed backup is not
                        // retried until the clock has been at or before backup_time again.
                        isInBackUp = false;
                        BeginBf = false;                                                

                    }
                }
                else
                {
                    BeginBf = true;
                }
            }
            Tim_backup.Enabled = true;


        }

        private void FrmMain_Activated(object sender, EventArgs e)
        {
        }

        private void FrmMain_Resize(object sender, EventArgs e)
        {
        }

        private void FrmMain_ResizeEnd(object sender, EventArgs e)
        {
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // No exit happens during a running backup. Application.Exit is called only when no
            // other FrmMain remains open.
            if (!isInBackUp)
            {
                if (!Application.OpenForms.OfType<FrmMain>().Any(f => f != this))
                    Application.Exit();
            }


        }
        #endregion
    }
}
