namespace AppObjectsAndFunctions
{
    using System.Collections;
    using System.IO;

    /// <summary>
    /// String operations.
    /// </summary>
    public class AppStringOperations
    {
        //--------------------------------
        /// <summary>
        /// Reads a file of key/value lines. Each line is split at its first separator, so the
        /// value may hold the separator too; lines without one are skipped. Null when the file
        /// can't be read.
        /// </summary>
        public Hashtable ReadPropertiesFromFileInHashTable(string filePath, string separator)
        {
            try
            {
                var propertiesHashTable = new Hashtable();
                foreach (string line in File.ReadAllLines(filePath))
                {
                    int separatorIndex = line.IndexOf(separator);
                    if (separatorIndex < 0)
                    {
                        continue;
                    }

                    propertiesHashTable[line.Substring(0, separatorIndex)] = line.Substring(separatorIndex + separator.Length);
                }

                return propertiesHashTable;
            }
            catch
            {
                return null;
            }
        }
    }
}
