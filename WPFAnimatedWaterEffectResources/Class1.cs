namespace WPFAnimatedWaterEffectResources
{
    /// <summary>
    /// Holds no code: the main window makes one so that this library, with its pictures and
    /// sounds, is loaded.
    /// </summary>
    public class Class1
    {
    }
}
