/*
 * Keeps ValuePoint items in an ArrayList in insertion order, with add, remove, index and enumerate
 * access. GetAsValuePointArray hands the items to IzolineGenerator as an array.
 */
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

namespace GALMEZA.Symos97.Base
{
    public class ValuePointColl
    {
        ArrayList m_ItemColl;

        public ValuePointColl()
        {
            m_ItemColl = new ArrayList();
        }

        public ValuePointColl(int capacity)
        {
            m_ItemColl = new ArrayList(capacity);
        }

        /// <summary>
        /// Adds an empty point and returns it, so the caller can fill in its point and value
        /// afterwards.
        /// </summary>
        public ValuePoint Add()
        {
            ValuePoint newItem = new ValuePoint();
            this.Add(newItem);
            return newItem;
        }

        public void Add(ValuePoint item)
        {
            m_ItemColl.Add(item);
        }

        public void Add(float x, float y, double value)
        {
            m_ItemColl.Add(new ValuePoint(new PointF(x, y), value));
        }

        /// <summary>
        /// ValuePoint does not override Equals, so only the same instance is removed, and only its
        /// first occurrence.
        /// </summary>
        public void Remove(ValuePoint item)
        {
            m_ItemColl.Remove(item);
        }

        public void Clear()
        {
            m_ItemColl.Clear();
        }

        public ValuePoint this[int index]
        {
            // Yields null for an entry that is not a ValuePoint, such as a null stored through the
            // setter.
            get { return m_ItemColl[index] as ValuePoint; }
            set { m_ItemColl[index] = value; }
        }

        public int Count
        {
            get { return m_ItemColl.Count; }
        }

        public ValuePoint GetFirst()
        {
            if (m_ItemColl.Count == 0)
                return null;

            return m_ItemColl[0] as ValuePoint;
        }

        /// <summary>
        /// Returns null rather than an empty array when the collection is empty. The array holds
        /// the same instances, so changing a point's value through it also changes the point in the
        /// collection.
        /// </summary>
        public ValuePoint[] GetAsValuePointArray()
        {

            ValuePoint[] tmp = null;
            if (m_ItemColl.Count > 0)
            {
                tmp = new ValuePoint[m_ItemColl.Count];
                int position = 0;
                foreach (ValuePoint point in m_ItemColl)
                {
                    tmp[position++] = point;
                }
            }
            return tmp;
        }

        private void Sort()
        {

        }

        /// <summary>
        /// A public GetEnumerator lets foreach iterate the collection directly.
        /// </summary>
        public IEnumerator GetEnumerator()
        {

            return m_ItemColl.GetEnumerator();
        }
    }
}
