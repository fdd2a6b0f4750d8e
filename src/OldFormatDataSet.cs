namespace DralaRex.I15
{
    using System.Data;

    /// <summary>
    /// Typed table of the old layout's tradeinfo_i15, written by hand.
    /// </summary>
    public class OldFormatDataSet : DataSet
    {
        public class TradeInfo_i15DataTable : TypedDataTable<TradeInfo_i15Row>
        {
            public TradeInfo_i15Row NewTradeInfo_i15Row()
            {
                return (TradeInfo_i15Row)this.NewRow();
            }

            public void AddTradeInfo_i15Row(TradeInfo_i15Row row)
            {
                this.Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TradeInfo_i15Row(builder);
            }
        }

        public class TradeInfo_i15Row : DataRow
        {
            internal TradeInfo_i15Row(DataRowBuilder builder) : base(builder) { }

            public string c_flow_no { get { return (string)this["c_flow_no"]; } set { this["c_flow_no"] = value; } }
            public string c_date { get { return (string)this["c_date"]; } set { this["c_date"] = value; } }
            public string c_time { get { return (string)this["c_time"]; } set { this["c_time"] = value; } }
            public int c_scale_no { get { return (int)this["c_scale_no"]; } set { this["c_scale_no"] = value; } }
            public int c_plu_no { get { return (int)this["c_plu_no"]; } set { this["c_plu_no"] = value; } }
            public string c_article_name { get { return (string)this["c_article_name"]; } set { this["c_article_name"] = value; } }
            public string c_article_no { get { return (string)this["c_article_no"]; } set { this["c_article_no"] = value; } }
            public int c_weight { get { return (int)this["c_weight"]; } set { this["c_weight"] = value; } }
            public int c_quantity { get { return (int)this["c_quantity"]; } set { this["c_quantity"] = value; } }
            public double c_unit_price { get { return (double)this["c_unit_price"]; } set { this["c_unit_price"] = value; } }
            public double c_old_price { get { return (double)this["c_old_price"]; } set { this["c_old_price"] = value; } }
            public double c_total_price { get { return (double)this["c_total_price"]; } set { this["c_total_price"] = value; } }
            public int c_operator_no { get { return (int)this["c_operator_no"]; } set { this["c_operator_no"] = value; } }
            public int c_sell_type { get { return (int)this["c_sell_type"]; } set { this["c_sell_type"] = value; } }
            public int c_plu_type { get { return (int)this["c_plu_type"]; } set { this["c_plu_type"] = value; } }
            public int c_paper_type { get { return (int)this["c_paper_type"]; } set { this["c_paper_type"] = value; } }
            public int c_oper_type { get { return (int)this["c_oper_type"]; } set { this["c_oper_type"] = value; } }
            public int c_to_shop_no { get { return (int)this["c_to_shop_no"]; } set { this["c_to_shop_no"] = value; } }
            public string c_hash { get { return (string)this["c_hash"]; } set { this["c_hash"] = value; } }
            public int c_flag { get { return (int)this["c_flag"]; } set { this["c_flag"] = value; } }
        }
    }
}
