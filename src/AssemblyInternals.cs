[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("会员管理系统.Tests")]
