/*
 * Base of every table row. A data file holds one row a line with its cells separated by tabs, in
 * the order the row's readImpl reads them; an array cell separates its items with ';'. Each read
 * takes the next cell; an empty or missing cell reads as 0, false, "" or an empty array.
 */
using System;
using System.Globalization;

namespace LocalModels
{
    public abstract class LocalBean
    {
        private string[] m_cells;
        private int m_cellIndex;

        protected abstract bool readImpl();

        public abstract LocalBean createBean();

        public abstract string GetFilename();

        /// <summary>
        /// Fills this row from one line of its data file.
        /// </summary>
        public bool read(string line)
        {
            m_cells = line.Split('\t');
            m_cellIndex = 0;
            return readImpl();
        }

        private string readCell()
        {
            if (m_cellIndex >= m_cells.Length)
            {
                return string.Empty;
            }
            return m_cells[m_cellIndex++].Trim();
        }

        protected int readInt()
        {
            string cell = readCell();
            return cell.Length == 0 ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
        }

        protected float readFloat()
        {
            string cell = readCell();
            return cell.Length == 0 ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
        }

        protected bool readBool()
        {
            string cell = readCell();
            return cell == "1" || cell.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        protected string readLocalString()
        {
            return readCell();
        }

        protected int[] readIntArray()
        {
            return Array.ConvertAll(readStringArray(";"), p => int.Parse(p, CultureInfo.InvariantCulture));
        }

        protected float[] readFloatArray()
        {
            return Array.ConvertAll(readStringArray(";"), p => float.Parse(p, CultureInfo.InvariantCulture));
        }

        protected string[] readStringArray(string separator)
        {
            string cell = readCell();
            return cell.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
