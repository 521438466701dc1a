/*
 * Static helpers used for updating: a connectivity check through the wininet API, reading version
 * strings from a local XML file, and downloading a URL to a local file. The methods share no
 * state, but DownLoadFile calls the connectivity check before any request.
 */
using System;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace 会员管理系统.Class
{
    public class UpdateCls
    {

        
       

            [DllImport("wininet.dll")]
            private extern static bool InternetGetConnectedState(int Description, int ReservedValue);

            public static bool IsConnectInternet()
            {
                int Description = 0;
                return InternetGetConnectedState(Description, 0);
            }
            /// <summary>
            /// Looks only at grandchildren of the root. File elements under a Files element add
            /// their Ver attribute with no separator, so Files holding Ver 1 and Ver 2 gives "12".
            /// A missing Ver attribute or a load error throws to the caller.
            /// </summary>
            public static string getLocalXml(string u)
            {
                string result = "";


                XDocument doc = XDocument.Load(u);

                XElement root = doc.Root;

                foreach (var group in root.Elements())
                {
                    foreach (var file in group.Elements())
                    {
                        if (file.Name == "File")
                        {
                            if (file.Parent.Name == "Files")
                                result += file.Attribute("Ver").Value;
                        }
                    }


                }
                return result;
            }

            /// <summary>
            /// Returns "ok", a network-down message or the exception text.
            /// </summary>
            public static string DownLoadFile(string srcFile, string destFile)
            {
                if (IsConnectInternet() == false)
                {
                    return "网络链接异常！";
                }


                try
                {
                    WebRequest webRequest = WebRequest.Create(srcFile);


                    //定义远程文件操作对象

                    WebResponse webResponse = null;
                    // 获取远程文件


                    webResponse = webRequest.GetResponse();

                    Stream srcStream = null;
                    // The whole response is buffered in memory first, so destFile is created or
                    // overwritten only after the download has been read completely.
                    MemoryStream memStream = new MemoryStream();
                    //读取文件流到当前流
                    System.Threading.Thread.Sleep(10);
                    srcStream = webResponse.GetResponseStream();
                    using (srcStream) srcStream.CopyTo(memStream);

                    //创建文件，写入本地文件路径
                    FileStream fileStream = new FileStream(destFile, FileMode.Create, FileAccess.Write);

                    using (fileStream) memStream.WriteTo(fileStream);
                    srcStream.Close();
                    fileStream.Close();
                    memStream.Close();
                    return "ok";
                }
                catch (Exception ectException)
                {
                    return ectException.Message;
                }
            }

        }
    
}
