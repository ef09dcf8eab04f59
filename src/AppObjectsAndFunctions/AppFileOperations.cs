namespace AppObjectsAndFunctions
{
    using System.IO;

    /// <summary>
    /// File operations.
    /// </summary>
    public class AppFileOperations
    {
        //--------------------------------
        /// <summary>
        /// Writes the text to the file, replacing it; false when the file can't be written.
        /// </summary>
        public bool CreateTextFile(string filePath, string fileText)
        {
            try
            {
                File.WriteAllText(filePath, fileText);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
