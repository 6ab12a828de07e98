// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException), handing on to Mono.Data.Sqlite.
using System.Data.Common;

namespace System.Data.OleDb
{
    //====================================================================================
    // OleDbParameter: a positional value; SourceColumn/SourceVersion let DbDataAdapter
    // fill it from the row being saved.
    //====================================================================================
    public sealed class OleDbParameter : DbParameter
    {
        private string m_ParameterName = "";
        private string m_SourceColumn = "";

        public OleDbParameter()
        {
            OleDbType = OleDbType.VarWChar;
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, OleDbType dataType) : this()
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn) : this(name, dataType, size)
        {
            SourceColumn = srcColumn;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
            : this(parameterName, dbType, size, srcColumn)
        {
            Direction = direction;
            IsNullable = isNullable;
            Precision = precision;
            Scale = scale;
            SourceVersion = srcVersion;
            Value = value;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, bool sourceColumnNullMapping, object value)
            : this(parameterName, dbType, size, direction, false, precision, scale, sourceColumn, sourceVersion, value)
        {
            SourceColumnNullMapping = sourceColumnNullMapping;
        }

        public OleDbType OleDbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override byte Precision { get; set; }
        public override byte Scale { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        /// <summary>
        /// Setting Value leaves OleDbType unchanged. System.Data.OleDb infers the type from the
        /// value when none was set explicitly.
        /// </summary>
        public override object Value { get; set; }

        public override string ParameterName
        {
            get { return m_ParameterName; }
            set { m_ParameterName = value ?? ""; }
        }

        public override string SourceColumn
        {
            get { return m_SourceColumn; }
            set { m_SourceColumn = value ?? ""; }
        }

        public override DbType DbType
        {
            get
            {
                // This mapping is coarser than System.Data.OleDb's. Char gives AnsiString instead
                // of AnsiStringFixedLength, DBDate gives DateTime instead of Date, and DBTime,
                // WChar and the unsigned types fall to String.
                switch (OleDbType)
                {
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.TinyInt: return DbType.SByte;
                    case OleDbType.UnsignedTinyInt: return DbType.Byte;
                    case OleDbType.SmallInt: return DbType.Int16;
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.BigInt: return DbType.Int64;
                    case OleDbType.Single: return DbType.Single;
                    case OleDbType.Double: return DbType.Double;
                    case OleDbType.Currency: return DbType.Currency;
                    case OleDbType.Decimal: case OleDbType.Numeric: case OleDbType.VarNumeric: return DbType.Decimal;
                    case OleDbType.Date: case OleDbType.DBDate: case OleDbType.DBTimeStamp: case OleDbType.Filetime: return DbType.DateTime;
                    case OleDbType.Guid: return DbType.Guid;
                    case OleDbType.Binary: case OleDbType.VarBinary: case OleDbType.LongVarBinary: return DbType.Binary;
                    case OleDbType.Char: case OleDbType.VarChar: case OleDbType.LongVarChar: return DbType.AnsiString;
                    case OleDbType.Variant: case OleDbType.Empty: return DbType.Object;
                    default: return DbType.String;
                }
            }
            set
            {
                // This takes the first OleDbType in numeric order that maps back to the value. So
                // String gives BSTR, DateTime gives Date and Object gives Empty, where
                // System.Data.OleDb gives VarWChar, DBTimeStamp and Variant. A DbType with no
                // match, such as Time, ends as VarWChar.
                foreach (OleDbType type in Enum.GetValues(typeof(OleDbType)))
                {
                    OleDbType = type;
                    if (DbType == value)
                    {
                        return;
                    }
                }
                OleDbType = OleDbType.VarWChar;
            }
        }

        public override void ResetDbType()
        {
            OleDbType = OleDbType.VarWChar;
        }

        public override string ToString()
        {
            return ParameterName;
        }
    }
}
