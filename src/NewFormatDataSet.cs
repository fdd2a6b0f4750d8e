namespace DralaRex.I15
{
    using System;
    using System.Data;

    /// <summary>
    /// Typed table of the new layout's tradeinfo_i15, written by hand.
    /// </summary>
    public class NewFormatDataSet : DataSet
    {
        public class TradeInfo_I15DataTable : TypedDataTable<TradeInfo_I15Row>
        {
            public TradeInfo_I15Row NewTradeInfo_I15Row()
            {
                return (TradeInfo_I15Row)this.NewRow();
            }

            public void AddTradeInfo_I15Row(TradeInfo_I15Row row)
            {
                this.Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TradeInfo_I15Row(builder);
            }
        }

        public class TradeInfo_I15Row : DataRow
        {
            internal TradeInfo_I15Row(DataRowBuilder builder) : base(builder) { }

            public string c_flow_no { get { return (string)this["c_flow_no"]; } set { this["c_flow_no"] = value; } }
            public DateTime c_date_time { get { return (DateTime)this["c_date_time"]; } set { this["c_date_time"] = value; } }
            public int c_store_no { get { return (int)this["c_store_no"]; } set { this["c_store_no"] = value; } }
            public int c_scale_no_OnPC { get { return (int)this["c_scale_no_OnPC"]; } set { this["c_scale_no_OnPC"] = value; } }
            public int c_scale_no_OnScale { get { return (int)this["c_scale_no_OnScale"]; } set { this["c_scale_no_OnScale"] = value; } }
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
            public int c_payment { get { return (int)this["c_payment"]; } set { this["c_payment"] = value; } }
            public int c_paper_type { get { return (int)this["c_paper_type"]; } set { this["c_paper_type"] = value; } }
            public int c_discount { get { return (int)this["c_discount"]; } set { this["c_discount"] = value; } }
            public int c_vip_nr { get { return (int)this["c_vip_nr"]; } set { this["c_vip_nr"] = value; } }
            public int c_flag { get { return (int)this["c_flag"]; } set { this["c_flag"] = value; } }
        }
    }
}
