/*
 * Empty class; its constructor takes no arguments and sets nothing.
 */
using NetDimension.NanUI;
using System.Timers;

namespace 会员管理系统.Class
{
    class testclass
    {
       
        public testclass()
        {

        }

        


    }
}
