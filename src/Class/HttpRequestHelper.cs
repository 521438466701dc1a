/*
 * Sends one SMS by an HTTP GET to the gateway URL read from config, with the user, password, phone
 * and text escaped into the query string, then logs the gateway's reply. Nothing is sent or logged
 * when send is false, the phone is empty or no URL is set.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace 会员管理系统.Class
{
    public static class HttpRequestHelper
    {
        /// <summary>Sends text to phone through the SMS gateway (message/message_url; none set, nothing is sent) and logs its answer.</summary>
        public static async Task HttpGetRequestAsync(string text, string phone, bool send)
        {
            string url = SetIni.ReadString("message", "message_url", "");
            if (!send || string.IsNullOrEmpty(phone) || url == "") return;
            string ret;
            try
            {
                using (var c = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) })
                    ret = await c.GetStringAsync(url + "?user=" + Uri.EscapeDataString(global.static_message_user) + "&password=" + Uri.EscapeDataString(global.static_message_pass)
                        + "&phone=" + Uri.EscapeDataString(phone) + "&text=" + Uri.EscapeDataString(text));
            }
            catch (Exception ex)
            {
                // On an error or the 10-second timeout, the exception message is logged in place
                // of the reply.
                ret = ex.Message;
            }
            // A logging failure is swallowed, so it does not reach the awaiting caller.
            try { global.sqlhelp.addLogBySendMessage("发送短信至" + phone + ":" + text, ret); } catch { }
        }
    }
}
