/*
 * Loads one login's permission flags from t_set_login, keyed by id. Each field of the perMission
 * struct is set from the column with the same name, and the result is stored in
 * global.static_perMisson. The raw column values are also returned as strings, in the order of
 * string_permisson. That array lists the same names in the same order as the struct fields, so
 * index i of the result matches field i.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace 会员管理系统.Class
{
    class SetPerMission
    {
        
        /// <summary>
        /// One bool per permission. Reflection fills these fields by name, so every field name must
        /// exist as a column in t_set_login.
        /// </summary>
        public struct perMission {
            public bool kaika;
            public bool xgzl;
            public bool delhy;
            public bool daoruhy;
            public bool edithy;
            public bool djhy;
            public bool czhy;
            public bool salepd;
            public bool kskf ;
            public bool tkth;
            public bool sz;
            public bool printsz;
            public bool addpd;
            public bool editpd;
            public bool delpd;
            public bool rkpd;
            public bool ckpd;
            public bool pandianpd;
            public bool dhjf;
            public bool editjf;
            public bool qljf;
            public bool addyd;
            public bool edityg;
            public bool delyg;
            public bool czyadd;
            public bool editczy;
            public bool delczy;
            public bool editdianpu;
            public bool editma;
            public bool delall;
            public bool xiugaidianpu;
            public bool diaobopd;
            public bool hyxc;
            public bool kskc;
            public bool spdr;
            public bool needphone;
            public bool acceptphone;
            public bool acceptksbh;
            public bool koufeihave;
            public bool czmxhz;
            public bool ckhylb;
            public bool jfsz;
        }

        /// <summary>
        /// Gives the column order of GetPerMission's returned array. Adding a permission means
        /// adding it here and to the struct.
        /// </summary>
        public static string[] string_permisson = ("kaika,xgzl,delhy,daoruhy,edithy,djhy,czhy,salepd,kskf,tkth,sz,printsz,addpd,editpd,delpd," +
          "rkpd,ckpd,pandianpd,dhjf,editjf,qljf,addyd,edityg,delyg,czyadd,editczy,delczy,editdianpu,editma,delall,xiugaidianpu,diaobopd,hyxc,kskc,spdr,needphone,acceptphone,acceptksbh,koufeihave,czmxhz,ckhylb,jfsz").Split(',');
        public static string[] GetPerMission(int id)
        {
            //获取数组
            try
            {
                System.Data.DataSet ds = global.sqlhelp.query("select * from t_set_login where id = " + id, true, true);
                List<string>  nl = new List<string>();
                // When no row matches, an empty array is returned and the global permissions are
                // left unchanged.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A column missing from the row throws here, and the exception is rethrown to
                    // the caller.
                    FieldInfo[] fields = typeof(perMission).GetFields();
                    foreach (FieldInfo field in fields)
                    {
                        // Only the exact text "0" gives false. For example "1", "2" or an empty
                        // value all give true.
                        bool sbl = ds.Tables[0].Rows[0][field.Name].ToString()=="0"?false:true;
                        // perMission is a struct, so SetValue must act on a boxed copy. The copy
                        // is then unboxed back into the global; setting the global directly would
                        // change a temporary copy and be lost.
                        object refobj = global.static_perMisson;
                        field.SetValue(refobj, sbl);
                        global.static_perMisson = (perMission)refobj;

                    }
                    foreach(string ss in string_permisson)
                    {
                        nl.Add(ds.Tables[0].Rows[0][ss].ToString());
                    }
                    return nl.ToArray() ;
                }
                else
                {

                    return nl.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
