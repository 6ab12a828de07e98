// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException), handing on to Mono.Data.Sqlite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    //====================================================================================
    // OleDbParameterCollection: parameters in '?' order, also found by name
    //====================================================================================
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> m_Items = new List<OleDbParameter>();

        public new OleDbParameter this[int index]
        {
            get { return m_Items[index]; }
            set { m_Items[index] = value; }
        }

        public new OleDbParameter this[string parameterName]
        {
            get { return m_Items[Find(parameterName)]; }
            set { m_Items[Find(parameterName)] = value; }
        }

        public override int Count
        {
            get { return m_Items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)m_Items).SyncRoot; }
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            // This accepts null, and a parameter already held by this or another collection. The
            // other Add overloads, AddRange and Insert do the same. System.Data.OleDb throws
            // ArgumentNullException or ArgumentException in these cases.
            m_Items.Add(value);
            return value;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            return Add(new OleDbParameter(parameterName, oleDbType));
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size));
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
        }

        public override int Add(object value)
        {
            m_Items.Add((OleDbParameter)value);
            return m_Items.Count - 1;
        }

        public void AddRange(OleDbParameter[] values)
        {
            m_Items.AddRange(values);
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            m_Items.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)m_Items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return m_Items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return m_Items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            m_Items.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            // A parameter that is not in the list is silently ignored. System.Data.OleDb throws
            // ArgumentException instead.
            m_Items.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            m_Items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            m_Items.RemoveAt(Find(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return m_Items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return m_Items[Find(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            m_Items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            m_Items[Find(parameterName)] = (OleDbParameter)value;
        }

        private int Find(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
            {
                throw new IndexOutOfRangeException(string.Format("An OleDbParameter with ParameterName '{0}' is not contained by this OleDbParameterCollection.", parameterName));
            }
            return index;
        }
    }
}
