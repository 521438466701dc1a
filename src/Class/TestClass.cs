using NetDimension.NanUI;
using NetDimension.NanUI.JavaScript;
using System.Timers;
using 会员管理系统.usercontrl;
using 会员管理系统.MForms;

namespace 会员管理系统.Class
{
    class testclass
    {
       
        public testclass()
        {

        }

        


    }
}
