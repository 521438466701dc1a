using System.Threading.Tasks;

namespace 会员管理系统.Class
{
    public static class HttpRequestHelper
    {
        public static Task HttpGetRequestAsync(string text, string phone, bool send)
        {
            return Task.CompletedTask;
        }
    }
}
