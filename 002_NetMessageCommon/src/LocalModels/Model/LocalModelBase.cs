/*
 * All rows of one table, read from its data file the first time they are asked for. Rows keep
 * the file's order and are found by their Id (an int, or a string for the tables keyed by text);
 * an unknown id gives null.
 */
using System.Collections.Generic;
using System.Text;

namespace LocalModels.Model
{
    public class LocalModelBase<T> where T : LocalBean, new()
    {
        private List<T> m_elements;
        private Dictionary<object, T> m_elementsById;

        private void Load()
        {
            if (m_elements != null)
            {
                return;
            }
            List<T> elements = new List<T>();
            Dictionary<object, T> elementsById = new Dictionary<object, T>();
            T prototype = new T();
            System.Reflection.PropertyInfo idProperty = typeof(T).GetProperty("Id");
            string text = Encoding.UTF8.GetString(LocalModelManager.LoadDataFile(prototype.GetFilename())).TrimStart('\uFEFF');
            foreach (string line in text.Split('\n'))
            {
                string row = line.TrimEnd('\r');
                if (row.Trim().Length == 0)
                {
                    continue;
                }
                T element = (T)prototype.createBean();
                element.read(row);
                elements.Add(element);
                elementsById[idProperty.GetValue(element, null)] = element;
            }
            m_elementsById = elementsById;
            m_elements = elements;
        }

        /// <summary>
        /// Drops the rows read so far; the next call reads the data file again.
        /// </summary>
        public void reset()
        {
            m_elements = null;
        }

        public List<T> GetAllElements()
        {
            Load();
            return m_elements;
        }

        public T GetElementById(int id)
        {
            Load();
            T element;
            m_elementsById.TryGetValue(id, out element);
            return element;
        }

        public T GetElementById(string id)
        {
            Load();
            T element;
            m_elementsById.TryGetValue(id, out element);
            return element;
        }
    }
}
