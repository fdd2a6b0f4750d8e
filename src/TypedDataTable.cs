namespace DralaRex.I15
{
    using System;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// A hand-written typed table named tradeinfo_i15, with one column for each property that the
    /// row type declares, of the property's type.
    /// </summary>
    public abstract class TypedDataTable<TRow> : DataTable where TRow : DataRow
    {
        protected TypedDataTable() : base("tradeinfo_i15")
        {
            foreach (PropertyInfo property in typeof(TRow).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                this.Columns.Add(property.Name, property.PropertyType);
            }
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }
    }
}
