namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// Helpers that the reader's result structures share.
    /// </summary>
    public static class ReaderCommonHelpers
    {
        /// <summary>
        /// The symbol of a sample variable that stands for the whole sample: the sample's name.
        /// </summary>
        public static string ToSymbol(string sampleName)
        {
            return sampleName;
        }

        /// <summary>
        /// The symbol of a sample variable that stands for one well: the sample's name, the separator,
        /// then the well in the form 'A1', the row's letter from y (0 is A) and the column's number, x + 1.
        /// </summary>
        /// <param name="rowCount">The plate's number of rows: a plate of more than 26 rows names its rows
        /// past Z with two letters (AA, AB, ...).</param>
        public static string ToSymbol(string sampleName, int x, int y, int rowCount, char separator)
        {
            string row = ((char)('A' + y % 26)).ToString();
            if (y >= 26)
            {
                row = (char)('A' + y / 26 - 1) + row;
            }

            return sampleName + separator + row + (x + 1);
        }
    }
}
