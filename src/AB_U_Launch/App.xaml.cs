using System.Windows;

namespace AB_U_Launch
{
    public partial class App : Application
    {
    }
}
