/*
 * Holds two untyped values side by side; callers store whatever objects they need and cast them
 * back when reading.
 */
namespace AppObjectsAndFunctions
{
    /// <summary>
    /// Two values kept together.
    /// </summary>
    public class AppGenericObject
    {
        private object genericObject1;
        private object genericObject2;

        public object GenericObject1
        {
            get { return this.genericObject1; }
            set { this.genericObject1 = value; }
        }

        public object GenericObject2
        {
            get { return this.genericObject2; }
            set { this.genericObject2 = value; }
        }
    }
}
