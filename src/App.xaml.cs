namespace RelaxWithCoolEffects
{
    public partial class App : System.Windows.Application
    {
    }
}
